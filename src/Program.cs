/*
 * Round-trips JSON through DataContractJsonSerializer on the console. It parses an array of
 * id/order records, sorts them by Id with LINQ, writes them back out both as a list and as a
 * single object, then reads that single object back. It then parses nested records that hold a
 * course list, and serializes and re-parses a list of objects that each carry a string list. All
 * conversions go through JsonHelper, which wraps the serializer in UTF-8 MemoryStreams. The model
 * classes are [Serializable] without data contract attributes, so the serializer maps JSON keys to
 * their private fields by exact field name, not to the properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using System.IO;

namespace JsonExpo
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Json字符串:");
            string d = "[{\"id\":\"3\",\"order\":\"9\"},{\"id\":\"1\",\"order\":\"6\"},{\"id\":\"2\",\"order\":\"8\"}]";//生成测试Json字符串
            Console.WriteLine(d);
            Console.WriteLine();

            // Deserialize expects a top-level JSON array; each "id" and "order" key fills the
            // private field of the same name in SingleObj.
            List<SingleObj> userList1 = JsonHelper.Deserialize<SingleObj>(d);
            Console.WriteLine("实体类集合（ 数据 ）:");
            foreach (SingleObj item in userList1)//输出从Json字符串中读取的数据
            {
                Console.WriteLine(item.Id.ToString() + "   " + item.Order.ToString());
            }
            Console.WriteLine();

            // OrderBy compares Id as strings and is deferred, so it runs when sd is enumerated
            // below; the ids 3,1,2 come out as 1,2,3, but "10" would sort before "2".
            var sd = userList1.OrderBy(item => item.Id);//linq排序
            Console.WriteLine("经过LINQ排序后的实体类集合（ 数据 ）:");
            List<SingleObj> userList2 = new List<SingleObj>();
            foreach (SingleObj item in sd)//输出经linq排序之后的数据
            {
                Console.WriteLine(item.Id.ToString() + "   " + item.Order.ToString());
                userList2.Add(item);
            }
            Console.WriteLine();
            // Passing a List selects the List<T> overload, because the single-entity overload
            // would need T to be List<SingleObj>.
            string r1 = JsonHelper.Serializer<SingleObj>(userList2);
            Console.WriteLine("从新生成的json字符串：");
            Console.WriteLine(r1);
            Console.WriteLine();

            // After sorting, userList2[0] is the record with id "1", so this yields one JSON
            // object rather than an array.
            string r2 = JsonHelper.Serializer<SingleObj>(userList2[0]);
            Console.WriteLine("单个实体生成的json字符串：");
            Console.WriteLine(r2);
            Console.WriteLine();

            // Reads back a single object; passing an array string here would not match
            // typeof(SingleObj).
            SingleObj k = JsonHelper.DeserializeToEntity<SingleObj>(r2);
            Console.WriteLine("单个json字符串生成的实体类：");
            Console.WriteLine(k.Id.ToString() + "   " + k.Order.ToString());
            Console.WriteLine();

            string ss = "[{\"ArtsOrSci\":\"理\",\"Courses\":[{\"CourseName\":\"数学\",\"CourseTime\":\"上午\"},{\"CourseName\":\"地理\",\"CourseTime\":\"下午\"}]},{\"ArtsOrSci\":\"文\",\"Courses\":[{\"CourseName\":\"历史\",\"CourseTime\":\"下午\"},{\"CourseName\":\"政治\",\"CourseTime\":\"上午\"}]}]";
            // The "ArtsOrSci" and "Courses" keys match FatherObj's field names, and each nested
            // course object fills a SonObj in the same way.
            List<FatherObj> courses_data = JsonHelper.Deserialize<FatherObj>(ss);

            foreach (FatherObj item in courses_data)//输出从Json字符串中读取的数据
            {
                // ArtsOrScis[0] is the first character of the string, and the fixed indexes 0 and
                // 1 require every record to hold at least two courses, else the indexer throws.
                Console.WriteLine(item.ArtsOrScis[0] + "    " + item.Coursess[0].CourseNames + " , " + item.Coursess[0].CourseTimes + "     "
                    + item.Coursess[1].CourseNames + " , " + item.Coursess[1].CourseTimes);
            }
            
            string r = JsonHelper.Serializer<FatherObj>(courses_data);
            Console.WriteLine(r);
            
            List<ArrayObj> arr = new List<ArrayObj>();
            List<string> s_arr = new List<string>() { "aaaa", "bbbb", "cccc", "dddd", "eeee" };

            for (int i = 0; i < 5; i++)
            {
                // All five objects share the one s_arr list instance, so a change to it would show
                // in every entry.
                arr.Add(new ArrayObj { Strss = "####", StrArrays = s_arr });
            }

            string sss = JsonHelper.Serializer<ArrayObj>(arr);

            Console.WriteLine();
            Console.WriteLine("带数组的类序列化JSON字符串：");
            Console.WriteLine(sss);

            List<ArrayObj> arr_r = JsonHelper.Deserialize<ArrayObj>(sss);
            Console.WriteLine("反序列化后的类数据：");

            foreach (ArrayObj item in arr_r)
            {
                Console.Write(item.Strss + "  ");
                foreach (string item1 in item.StrArrays)
                {
                    Console.Write(item1 + " "); 
                }
                Console.WriteLine();
            }
        }
    }
    /// <summary>
    /// The serializer writes and reads these fields under their own names, so renaming a field
    /// changes the JSON key, while the property names play no part.
    /// </summary>
    [Serializable]
    class SingleObj
    {
        string id;
        string order;
        public string Id { get { return id; } set { id = value; } }
        public string Order { get { return order; } set { order = value; } }
    }

    [Serializable]
    class FatherObj
    {
        /// <summary>
        /// The field names match the JSON keys; the properties add a trailing s and are not seen by
        /// the serializer.
        /// </summary>
        string ArtsOrSci;
        List<SonObj> Courses;
        public string ArtsOrScis { get { return ArtsOrSci; } set { ArtsOrSci = value; } }
        internal List<SonObj> Coursess { get { return Courses; } set { Courses = value; } }
    }
    [Serializable]
    class SonObj
    {
        string CourseName;
        string CourseTime;
        public string CourseNames { get { return CourseName; } set { CourseName = value; } }
        public string CourseTimes { get { return CourseTime; } set { CourseTime = value; } }
    }
    [Serializable]
    class ArrayObj
    {
        string Strs;
        List<string> StrArray;
        public string Strss { get { return Strs; } set { Strs = value; } }
        public List<string> StrArrays { get { return StrArray; } set { StrArray = value; } }
    }

    class JsonHelper
    {
        /// <summary>  
        /// 序列化  
        /// </summary>  
        public static string Serializer<T>(T entities)
        {
            // Returns the UTF-8 JSON text that the serializer wrote into the memory stream; this
            // overload handles single entities, as in the call with userList2[0].
            DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(T));

            using (MemoryStream stream = new MemoryStream())
            {
                json.WriteObject(stream, entities);
                string result = Encoding.UTF8.GetString(stream.ToArray());
                stream.Close();
                return result;
            }
        }
        public static string Serializer<T>(List<T> entities)
        {
            DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(List<T>));

            using (MemoryStream stream = new MemoryStream())
            {
                json.WriteObject(stream, entities);
                string result = Encoding.UTF8.GetString(stream.ToArray());
                stream.Close();
                return result;
            }
        }
        /// <summary>  
        /// 反序列化
        /// </summary>
        /// <typeparam name="T">需反序列化的类型</typeparam>
        /// <param name="str">JSON字符串</param>
        /// <returns>类型对象</returns>  
        public static T DeserializeToEntity<T>(string str)
        {
            DataContractJsonSerializer jsonSer = new DataContractJsonSerializer(typeof(T));
            // The string is encoded to UTF-8 bytes because the serializer reads JSON from a
            // stream; malformed input makes ReadObject throw, and the exception leaves this
            // method.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                T model = (T)jsonSer.ReadObject(stream);
                stream.Close();
                return model;
            }
        }

        public static List<T> Deserialize<T>(string str)
        {
            // Builds the serializer for List<T>, so the input must be a JSON array; its elements
            // become T items in array order.
            DataContractJsonSerializer jsonSer = new DataContractJsonSerializer(typeof(List<T>));
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                List<T> model = (List<T>)jsonSer.ReadObject(stream);
                stream.Close();
                return model;
            }
        }
    }
}
