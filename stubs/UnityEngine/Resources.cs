// Stand-in for UnityEngine's Resources, TextAsset and WWW: blank placeholders (no art), text from src/Resources/, and an offline web.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public static class Resources
    {
        static string root;
        static string Root => root ??= new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() }.Select(FindUp).FirstOrDefault(d => d != null) ?? "";
        static string FindUp(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return Path.Combine(d.FullName, "src", "Resources");
            return null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = Path.GetFileName(path), dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            Object o;
            if (systemTypeInstance == typeof(TextAsset))
            {
                string file = Root == "" || !Directory.Exists(dir) ? null : Directory.GetFiles(dir, name + ".*").FirstOrDefault(f => !f.EndsWith(".meta"));
                // A missing asset gives a TextAsset with empty text here, and other types give
                // blank placeholders, so this stub never returns null; Unity returns null when no
                // asset is at the path.
                o = new TextAsset(file == null ? "" : File.ReadAllText(file));
            }
            else if (systemTypeInstance == typeof(GameObject)) o = EngineLoop.NewPrefab(name);
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return EngineLoop.NewPrefab(name).AddComponent(systemTypeInstance);
            else if (systemTypeInstance == typeof(Texture2D)) o = new Texture2D(2, 2);
            else o = (Object)Activator.CreateInstance(systemTypeInstance, true);
            o.name = name;
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public class WWW : CustomYieldInstruction
    {
        public readonly string url, error;
        public readonly byte[] bytes = new byte[0];
        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://") && File.Exists(url.Substring(7))) bytes = File.ReadAllBytes(url.Substring(7));
            else error = "offline";
        }
        public bool isDone => true;
        public Texture2D texture => new Texture2D(2, 2);
        public override bool keepWaiting => false;
    }
}
