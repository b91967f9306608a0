/*
 * Holds the screenshot key in one shared instance. On first use it is read from the first line of
 * config.txt in the working directory, or set to the default Q when that file is absent. Save
 * writes it back as a single line.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;

namespace Moe_Dun2.Config
{
	static class ConfigDataDefault
	{
		internal const Key ScreenShotKey = Key.Q;
	}

	public sealed class ConfigData
	{
		static private readonly string fileName = "config.txt";

		public readonly static ConfigData Instance = new ConfigData();


		private ConfigData()
		{
			if(!File.Exists(fileName))
			{
				Reset();
			}
			else
			{
				Load();
			}
		}

		private Key screenShotKey;
		public Key ScreenShotKey
		{
			get { return screenShotKey; }
			set { screenShotKey = value; }
		}



		internal void Reset()
		{
			ScreenShotKey = ConfigDataDefault.ScreenShotKey;
		}

		private void Load()
		{
			var contents = File.ReadAllLines(fileName);

			// Enum.Parse throws on an unknown name, and indexing throws on an empty file.
			ScreenShotKey = (Key)Enum.Parse(typeof(Key), contents[0]);		
		}

		internal void Save()
		{
			var contentList = new List<string>();

			contentList.Add(ScreenShotKey.ToString());

			File.WriteAllLines(fileName, contentList.ToArray());
		}

	}
}
