// Stand-in for Unity's Resources, ResourceRequest, AsyncOperation and TextAsset (UnityEngine),
// written for this project's scripts. Load returns what the host registered under the path
// (World.RegisterResource), else a TextAsset from <World.ResourcesFolder>/<path>.txt, else a
// ScriptableObject of the asked type from <path>.json (its fields set by name). A loaded asset is
// kept, so loading it again gives the same object. Loading is immediate, so the asynchronous
// operations are done at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (World.resources.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (loaded.TryGetValue(path, out asset) && asset != null && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            string file = Path.Combine(World.ResourcesFolder, path);
            string name = Path.GetFileName(path);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
            {
                asset = new TextAsset(File.ReadAllText(file + ".txt")) { name = name };
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract && File.Exists(file + ".json"))
            {
                asset = ReadScriptableObject(systemTypeInstance, file + ".json", name);
            }
            else
            {
                return null;
            }
            loaded[path] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest(Load(path));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        /// <summary>The asset with the JSON object's values in the fields of the same names (unknown names are skipped).</summary>
        private static ScriptableObject ReadScriptableObject(Type type, string file, string name)
        {
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
            {
                return ScriptableObject.Create(type, asset =>
                {
                    asset.name = name;
                    foreach (JsonProperty property in document.RootElement.EnumerateObject())
                    {
                        FieldInfo field = World.FindField(type, property.Name);
                        field?.SetValue(asset, property.Value.Deserialize(field.FieldType, jsonOptions));
                    }
                });
            }
        }

        /// <summary>World.Reset: the loaded assets are destroyed, so the next Load reads them anew.</summary>
        internal static void ClearLoaded()
        {
            foreach (Object asset in loaded.Values)
            {
                asset.destroyed = true;
            }
            loaded.Clear();
        }
    }
}
