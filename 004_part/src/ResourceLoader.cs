/*
 * Reads a fixed number of comma-separated lines from a resource embedded in this assembly and
 * turns each one into an object through a caller-supplied factory. The objects are returned as a
 * read-only collection.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;

namespace Moe_Dun2.Resource
{
    static class ResourceLoader
    {
        /// <summary>
        /// 配列でデータを読み込んでくる
        /// </summary>
        /// <param name="name">ファイル名</param>
        /// <param name="length">配列長</param>
        /// <param name="func">配列要素作成デリゲート</param>
        internal static ReadOnlyCollection<T> LoadDataResource<T>(string name, int length, Func<string[], int, T> func)
        {
            var ary = new T[length];
            var assembly = typeof(ResourceLoader).Assembly;
            // If no resource has this name the stream is null, and the StreamReader constructor
            // throws.
            using (var stream = assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream, Encoding.Default))
            {
                // The resource needs at least length+1 lines; otherwise ReadLine returns null and
                // Split throws.
                reader.ReadLine();//一行分は読み捨てる

                for (int i = 0; i < length; i++)
                    ary[i] = func(reader.ReadLine().Split(','), i);
            }
            return new ReadOnlyCollection<T>(ary);
        }
    }
}
