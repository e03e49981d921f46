/*
 * Runs the program's entry point with console output captured and compares every printed line to a
 * fixed list. It then checks that JsonHelper's list and single-entity methods turn JSON text into
 * objects and back without change, and that text which is not JSON raises SerializationException.
 * Only the first test swaps Console.Out, and it restores the writer in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Xunit;

namespace JsonExpo.Tests
{
    public class JsonHelperTests
    {
        [Fact]
        public void ProgramPrintsEverySection()
        {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            // Console.SetOut affects the whole process, so the finally block must restore it even
            // if the entry point throws.
            Console.SetOut(output);
            try
            {
                // The single argument, an empty string array, must match a Main that takes
                // string[].
                typeof(JsonHelper).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(original);
            }
            // RemoveEmptyEntries drops blank lines, including the one after the final newline, so
            // the expected list holds only text lines.
            string[] lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // The program prints five identical ArrayObj entries, so the expected JSON is this
            // object repeated five times and joined by commas.
            string arrays = "{\"StrArray\":[\"aaaa\",\"bbbb\",\"cccc\",\"dddd\",\"eeee\"],\"Strs\":\"####\"}";

            Assert.Equal(new[]
            {
                "Json字符串:",
                "[{\"id\":\"3\",\"order\":\"9\"},{\"id\":\"1\",\"order\":\"6\"},{\"id\":\"2\",\"order\":\"8\"}]",
                "实体类集合（ 数据 ）:", "3   9", "1   6", "2   8",
                "经过LINQ排序后的实体类集合（ 数据 ）:", "1   6", "2   8", "3   9",
                "从新生成的json字符串：",
                "[{\"id\":\"1\",\"order\":\"6\"},{\"id\":\"2\",\"order\":\"8\"},{\"id\":\"3\",\"order\":\"9\"}]",
                "单个实体生成的json字符串：", "{\"id\":\"1\",\"order\":\"6\"}",
                "单个json字符串生成的实体类：", "1   6",
                "理    数学 , 上午     地理 , 下午",
                "文    历史 , 下午     政治 , 上午",
                "[{\"ArtsOrSci\":\"理\",\"Courses\":[{\"CourseName\":\"数学\",\"CourseTime\":\"上午\"},{\"CourseName\":\"地理\",\"CourseTime\":\"下午\"}]},"
                    + "{\"ArtsOrSci\":\"文\",\"Courses\":[{\"CourseName\":\"历史\",\"CourseTime\":\"下午\"},{\"CourseName\":\"政治\",\"CourseTime\":\"上午\"}]}]",
                "带数组的类序列化JSON字符串：",
                "[" + string.Join(",", Enumerable.Repeat(arrays, 5)) + "]",
                "反序列化后的类数据："
            }.Concat(Enumerable.Repeat("####  aaaa bbbb cccc dddd eeee ", 5)), lines);
        }

        [Fact]
        public void DeserializeReadsListsThatSerializerWritesBackUnchanged()
        {
            // A non-ASCII order value checks that characters are written back verbatim rather than
            // escaped, and exact string equality also fixes the member order as id, then order.
            string single = "[{\"id\":\"7\",\"order\":\"甲\"},{\"id\":\"5\",\"order\":\"4\"}]";
            List<SingleObj> singles = JsonHelper.Deserialize<SingleObj>(single);
            Assert.Equal(single, JsonHelper.Serializer<SingleObj>(singles));

            string father = "[{\"ArtsOrSci\":\"艺\",\"Courses\":[{\"CourseName\":\"音乐\",\"CourseTime\":\"晚上\"}]}]";
            List<FatherObj> fathers = JsonHelper.Deserialize<FatherObj>(father);
            Assert.Equal(father, JsonHelper.Serializer<FatherObj>(fathers));

            // The second item's empty StrArray checks that an empty array is written back as [].
            string array = "[{\"StrArray\":[\"x\",\"y\"],\"Strs\":\"a\"},{\"StrArray\":[],\"Strs\":\"b\"}]";
            List<ArrayObj> arrays = JsonHelper.Deserialize<ArrayObj>(array);
            Assert.Equal(array, JsonHelper.Serializer<ArrayObj>(arrays));
        }

        [Fact]
        public void OneEntityIsWrittenAsOneObjectAndReadBack()
        {
            SingleObj entity = new SingleObj { Id = "42", Order = "乙" };
            string json = JsonHelper.Serializer<SingleObj>(entity);
            // A single entity is written as a bare object, not wrapped in an array.
            Assert.Equal("{\"id\":\"42\",\"order\":\"乙\"}", json);

            SingleObj back = JsonHelper.DeserializeToEntity<SingleObj>(json);
            Assert.Equal("42", back.Id);
            Assert.Equal("乙", back.Order);
        }

        [Fact]
        public void DeserializeThrowsOnTextThatIsNotJson()
        {
            Assert.Throws<SerializationException>(() => JsonHelper.Deserialize<SingleObj>("not json"));
        }
    }
}
