/*
 * Saves the game's shared state to numbered XML files and loads it back. Save copies the static
 * CharacterGroup.Player, CharacterGroup.Enemies, DungeonData.Instance and HasItemList.Instance
 * into a new SaveData and serializes it. Load deserializes one and assigns those four statics from
 * it, so every later read of them sees the loaded objects. Both use GetFileName to turn a slot
 * number into a file name.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Moe_Dun2.Game.State;

namespace Moe_Dun2.Game.Data
{
    public sealed class SaveData
    {
        private const string dataFile = "data";
        private const string extension = ".xml";
        public CharacterState Player;
        public CharacterGroup Enemies;
        public DungeonData DungeonData;
        public HasItemList Items;

        private SaveData() { }

        internal static string GetFileName(int num)
        {
            // Slot 2 gives "data2.xml"; the relative name resolves against the process's current
            // directory.
            return dataFile + num + extension;
        }

        internal static bool Check(int num)
        {
            return File.Exists(GetFileName(num));
        }
        internal static bool Load(int num)
        {
            // A missing file returns false and leaves all shared state untouched.
            if (Check(num))
            {
                var serializer = new XmlSerializer(typeof(SaveData));
                var settings = new XmlReaderSettings();
                // Prohibit makes the reader throw on any DTD, and a null resolver stops external
                // resources from being fetched.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (var stream = new FileStream(GetFileName(num), FileMode.Open))
                using (var reader = XmlReader.Create(stream, settings))
                {
                    var data = serializer.Deserialize(reader) as SaveData;

                    CharacterGroup.Player = data.Player;
                    CharacterGroup.Enemies = data.Enemies;
                    DungeonData.Instance = data.DungeonData;
                    HasItemList.Instance = data.Items;
                }
                return true;
            }
            return false;
        }
        internal static void Save(int num)
        {
            var serializer = new XmlSerializer(typeof(SaveData));
            // FileMode.Create replaces any existing file for the slot, so a save always overwrites
            // it.
            using (FileStream stream = new FileStream(GetFileName(num), FileMode.Create))
            {
                var data = new SaveData();
                data.Player = CharacterGroup.Player;
                data.Enemies = CharacterGroup.Enemies;
                data.DungeonData = DungeonData.Instance;
                data.Items = HasItemList.Instance;

                serializer.Serialize(stream, data);
            }
        }
    }
}
