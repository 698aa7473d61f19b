/*
 * Plug-in tree read from the plug-in definition file tool.xml beside the program:
 *   <PlugIn>
 *     <Runtime><Import assembly="X.dll"/></Runtime>
 *     <Path name="/Workspace/AutoStart"><Class class="Namespace.Type"/></Path>
 *   </PlugIn>
 * Each element under a Path is built by the module whose ModuleType name equals the element name;
 * modules are found in this assembly and in the imported ones, and their XmlMember fields are
 * filled from the element's attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Xml;
using CMT.Base;
using Pritatro.CommonTool.ConfigManager.Attributes;
using Pritatro.CommonTool.ConfigManager.Modules;

namespace Pritatro.CommonTool.ConfigManager
{
    public interface ICommand
    {
        void Run();
    }

    /// <summary>
    /// These strings are keys of the tree's node table, matched against the name attribute of Path
    /// elements.
    /// </summary>
    public static class PlugInPath
    {
        public const string AutoStart = "/Workspace/AutoStart";
        public const string ConfigFiles = "/Workspace/ConfigFiles";
        public const string CustomTransform = "/CP/CustomTransform";
    }

    public interface IPlugInTreeNode
    {
        ArrayList BuildChildItems(object owner);
    }

    public class PlugIn
    {
        public string FileName { get; private set; }
        /// <summary>
        /// Filled by the PlugInTree constructor; the first entry is always this assembly.
        /// </summary>
        internal List<Assembly> Assemblies = new List<Assembly>();

        public PlugIn(string fileName)
        {
            FileName = fileName;
        }
    }

    public static class WorkbenchSingleton
    {
        /// <summary>
        /// MainWindow opens this path once its window is shown; null or empty means nothing is
        /// opened.
        /// </summary>
        public static string StartupOpenFilePath;
    }

    public class InternalFileService
    {
        public string GetDirectoryNameWithSeparator(string directory)
        {
            // "C:\a" becomes "C:\a\"; a name that already ends with the separator comes back
            // unchanged.
            if (directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return directory;
            }
            return directory + Path.DirectorySeparatorChar;
        }
    }

    public static class PlugInTreeSingleton
    {
        private static PlugInTree plugInTree;

        public static PlugInTree PlugInTree
        {
            get
            {
                // Built on first access; if reading tool.xml throws, plugInTree stays null and the
                // next access tries again.
                if (plugInTree == null)
                {
                    plugInTree = new PlugInTree(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tool.xml"));
                }
                return plugInTree;
            }
        }
    }

    public class PlugInTree
    {
        private readonly Dictionary<string, PlugInTreeNode> nodes = new Dictionary<string, PlugInTreeNode>();

        public PlugInTree(string fileName)
        {
            PlugIn plugIn = new PlugIn(fileName);
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);
            // This assembly is added before the imports, so its types come first in TypeModule's
            // search.
            plugIn.Assemblies.Add(typeof(PlugInTree).Assembly);
            foreach (XmlElement import in xml.SelectNodes("/PlugIn/Runtime/Import"))
            {
                // Import paths are taken relative to the folder holding the definition file.
                plugIn.Assemblies.Add(Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(fileName), import.GetAttribute("assembly"))));
            }
            Dictionary<string, Type> modules = new Dictionary<string, Type>();
            foreach (Assembly assembly in plugIn.Assemblies)
            {
                foreach (Type type in assembly.GetTypes())
                {
                    ModuleTypeAttribute moduleType = Attribute.GetCustomAttribute(type, typeof(ModuleTypeAttribute)) as ModuleTypeAttribute;
                    // A type needs both the attribute and an AbstractModule base; the attribute
                    // alone is ignored.
                    if (moduleType != null && typeof(AbstractModule).IsAssignableFrom(type))
                    {
                        // An assembly added later replaces an earlier module of the same name, so
                        // an import can take over a built-in name such as Class.
                        modules[moduleType.Name] = type;
                    }
                }
            }
            foreach (XmlElement path in xml.SelectNodes("/PlugIn/Path"))
            {
                PlugInTreeNode node = new PlugInTreeNode();
                // OfType skips comments and text nodes between the elements.
                foreach (XmlElement item in path.ChildNodes.OfType<XmlElement>())
                {
                    if (!modules.ContainsKey(item.Name))
                    {
                        // One unknown element stops the whole tree from being built.
                        throw new CCustomException("ErrorPlugIn00001", "Unknown module " + item.Name + " in " + fileName);
                    }
                    // Each element gets its own module instance, so two Class elements in one Path
                    // keep separate class names.
                    AbstractModule module = (AbstractModule)Activator.CreateInstance(modules[item.Name], true);
                    module.PlugIn = plugIn;
                    FillMembers(module, item);
                    node.Modules.Add(module);
                }
                // A second Path with the same name replaces the first.
                nodes[path.GetAttribute("name")] = node;
            }
        }

        private static void FillMembers(AbstractModule module, XmlElement item)
        {
            // DeclaredOnly with NonPublic does not return private fields of base types, so each
            // level is read on its own: ClassModule's class attribute lands in the private
            // className that TypeModule declares.
            for (Type type = module.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    XmlMemberAttribute member = Attribute.GetCustomAttribute(field, typeof(XmlMemberAttribute)) as XmlMemberAttribute;
                    if (member == null)
                    {
                        continue;
                    }
                    if (item.HasAttribute(member.Name))
                    {
                        // The value is always a string, so an XmlMember field needs type string or
                        // SetValue throws.
                        field.SetValue(module, item.GetAttribute(member.Name));
                    }
                    else if (member.IsRequired)
                    {
                        throw new CCustomException("ErrorPlugIn00002", "Missing attribute " + member.Name + " of " + item.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the definition has no such path.
        /// </summary>
        public IPlugInTreeNode GetTreeNode(string path)
        {
            PlugInTreeNode node;
            nodes.TryGetValue(path, out node);
            return node;
        }
    }

    internal class PlugInTreeNode : IPlugInTreeNode
    {
        internal List<AbstractModule> Modules = new List<AbstractModule>();

        public ArrayList BuildChildItems(object owner)
        {
            ArrayList items = new ArrayList();
            foreach (AbstractModule module in Modules)
            {
                // Items are built again on every call and keep element order; for ConfigFiles,
                // MainWindow.OpenCodeplug casts each built item to string.
                items.Add(module.BuildItem(owner, new ArrayList()));
            }
            return items;
        }
    }
}
