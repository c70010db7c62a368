using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Play
{
    // The item settings writer: the editor's context menu "WriteMessageToXML" on the stage's
    // ItemGenerator, as the command `writeitems [FIELD=VALUE ...]` (the values are set as in the
    // inspector first). It acts only when running as the editor (--editor).
    public static class ItemWriter
    {
        public const string Usage = "writeitems [FIELD=VALUE ...]";

        public static string Write(string[] args)
        {
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                return "writeitems: the item settings writer acts only in the editor (start with --editor)";
            }
            ItemGenerator generator = UnityEngine.Object.FindObjectOfType<ItemGenerator>();
            if (generator == null)
            {
                return "writeitems: no ItemGenerator in this scene";
            }
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                FieldInfo field = eq > 0 ? typeof(ItemGenerator).GetField(arg.Substring(0, eq)) : null;
                string set = null;
                try
                {
                    set = field == null ? null : generator.SetValueByType(field.FieldType, field, arg.Substring(eq + 1));
                }
                catch (FormatException)
                {
                }
                if (set == null)
                {
                    return Usage + ": cannot set " + arg;
                }
            }
            generator.WriteMessageToXml();
            return null;
        }

        // Running as the editor: Application.dataPath is the project's Assets folder in the working
        // directory and streamingAssetsPath is its StreamingAssets, where the writer writes and the
        // readers read. The data files the game ships are put there where missing; a language
        // chosen at the start (--language) replaces the Language.xml there.
        public static void UseEditorAssets(bool languageChosen)
        {
            string shipped = EngineHost.StreamingAssetsPath;
            EngineHost.DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            string editor = Path.Combine(EngineHost.DataPath, "StreamingAssets");
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(editor, Path.GetRelativePath(shipped, file));
                if (!File.Exists(target) || (languageChosen && Path.GetFileName(file) == "Language.xml"))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
            }
            EngineHost.StreamingAssetsPath = editor;
        }
    }
}
