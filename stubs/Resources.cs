// Stand-in for Unity's Resources: loads the asset files (*.asset) packed in Resources/ beside the
// program. Each is YAML shaped like Unity's: the top key names the class, the fields stand under
// it by their serialized names (bools as 0/1, enums as numbers, lists as sequences, nested
// serializable classes as maps, another asset by its name in the same folder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using YamlDotNet.RepresentationModel;

namespace UnityEngine
{
    public static class Resources
    {
        // One object per asset file, the same each time it is loaded or referred to.
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// The assets in Resources/path whose top key is T's name, in file-name order.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return Directory.GetFiles(folder, "*.asset").OrderBy(file => file, StringComparer.Ordinal)
                .Select(Load).Where(asset => asset.GetType() == typeof(T)).Cast<T>().ToArray();
        }

        static Object Load(string file)
        {
            Object asset;
            if (assets.TryGetValue(file, out asset))
            {
                return asset;
            }
            YamlStream yaml = new YamlStream();
            using (StreamReader reader = File.OpenText(file))
            {
                yaml.Load(reader);
            }
            KeyValuePair<YamlNode, YamlNode> top = ((YamlMappingNode)yaml.Documents[0].RootNode).Children.First();
            asset = (Object)Activator.CreateInstance(typeof(Resources).Assembly.GetType(((YamlScalarNode)top.Key).Value, true));
            asset.name = Path.GetFileNameWithoutExtension(file);
            // Registered before it is filled, so assets may refer to each other.
            assets[file] = asset;
            Fill(asset, top.Value as YamlMappingNode, Path.GetDirectoryName(file));
            return asset;
        }

        static void Fill(object target, YamlMappingNode map, string folder)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                {
                    continue;
                }
                YamlNode node = null;
                if (map != null && map.Children.TryGetValue(new YamlScalarNode(field.Name), out node))
                {
                    field.SetValue(target, Read(field.FieldType, node, folder));
                }
                else if (field.GetValue(target) == null && field.FieldType.IsDefined(typeof(SerializableAttribute), false)
                    && field.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    // As in Unity, a serializable class that the file leaves out is created empty.
                    field.SetValue(target, Read(field.FieldType, null, folder));
                }
            }
        }

        static object Read(Type type, YamlNode node, string folder)
        {
            YamlScalarNode scalar = node as YamlScalarNode;
            YamlSequenceNode sequence = node as YamlSequenceNode;
            if (scalar != null)
            {
                if (type == typeof(string))
                {
                    return scalar.Value;
                }
                if (type == typeof(bool))
                {
                    return scalar.Value == "1";
                }
                if (type.IsEnum)
                {
                    return Enum.ToObject(type, int.Parse(scalar.Value, CultureInfo.InvariantCulture));
                }
                if (typeof(Object).IsAssignableFrom(type))
                {
                    return scalar.Value == "" ? null : Load(Path.Combine(folder, scalar.Value + ".asset"));
                }
                return Convert.ChangeType(scalar.Value, type, CultureInfo.InvariantCulture);
            }
            if (sequence != null)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (YamlNode item in sequence)
                {
                    list.Add(Read(type.GetGenericArguments()[0], item, folder));
                }
                return list;
            }
            object value = Activator.CreateInstance(type);
            Fill(value, node as YamlMappingNode, folder);
            return value;
        }
    }
}
