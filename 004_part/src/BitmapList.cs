/*
 * Loads one enemy image per entry of EnemyData.Array, reading files by index, and keeps them in a
 * read-only collection built once when the static Array field is initialized. An index whose file
 * is missing stays null.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Media.Imaging;

namespace Moe_Dun2.Resource
{
    /// <summary>
    /// BitmapImageを関してくれます
    /// </summary>
    public static class BitmapList
    {
        /// <summary>
        /// BitmapImage配列を作成します。
        /// </summary>
        /// <returns>BitmapImageの配列</returns>
        public static ReadOnlyCollection<BitmapImage> CreateArray()
        {
            var imageArray = new BitmapImage[EnemyData.Array.Count];

            for (int i = 0; i < imageArray.Length; i++)
            {
                // The index picks the file name, e.g. i = 3 gives "画像/Enemy3.png", resolved
                // against the current working directory.
                var path = "画像/Enemy" + i + ".png";
                if (File.Exists(path))
                    using (var stream = File.OpenRead(path))
                    {
                        imageArray[i] = new BitmapImage();
                        imageArray[i].BeginInit();
                        // OnLoad decodes the whole stream during EndInit, which is needed because
                        // the stream is disposed right after this block.
                        imageArray[i].CacheOption = BitmapCacheOption.OnLoad;
                        imageArray[i].StreamSource = stream;
                        imageArray[i].EndInit();
                        // Freezing makes the image read-only so it can be shared across threads.
                        imageArray[i].Freeze();
                    }
            }

            return new ReadOnlyCollection<BitmapImage>(imageArray);
        }
        /// <summary>
        /// BitmapImageの配列
        /// </summary>
        public static readonly ReadOnlyCollection<BitmapImage> Array = CreateArray();
    }
}
