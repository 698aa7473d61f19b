/*
 * Modules that build the items of plug-in tree nodes, and the attributes that bind them to the
 * plug-in definition file. "Class" builds an instance of the named type, "Type" the Type itself.
 */
using System;
using System.Collections;
using System.Reflection;
using CMT.Base;
using Pritatro.CommonTool.ConfigManager.Attributes;

namespace Pritatro.CommonTool.ConfigManager.Attributes
{
    /// <summary>
    /// Name is matched against the element names under a Path in tool.xml.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleTypeAttribute : Attribute
    {
        public string Name { get; private set; }

        public ModuleTypeAttribute(string name)
        {
            Name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class XmlMemberAttribute : Attribute
    {
        public string Name { get; private set; }
        /// <summary>
        /// When true, an element without this attribute makes PlugInTree throw ErrorPlugIn00002.
        /// </summary>
        public bool IsRequired { get; set; }

        public XmlMemberAttribute(string name)
        {
            Name = name;
        }
    }
}

namespace Pritatro.CommonTool.ConfigManager.Modules
{
    public abstract class AbstractModule
    {
        /// <summary>
        /// Set by PlugInTree right after it creates the module.
        /// </summary>
        public PlugIn PlugIn { get; internal set; }

        public abstract object BuildItem(object owner, ArrayList subItem);
    }

    [ModuleType("Type")]
    internal class TypeModule : AbstractModule
    {
        [XmlMember("class", IsRequired = true)]
        private string className;

        /// <summary>
        /// Assembly.GetType needs the full type name; assemblies are searched in the order
        /// PlugInTree added them and the first match wins, otherwise ErrorPlugIn00003 is thrown.
        /// </summary>
        public override object BuildItem(object owner, ArrayList subItem)
        {
            foreach (Assembly assembly in PlugIn.Assemblies)
            {
                Type type = assembly.GetType(className);
                if (type != null)
                {
                    return type;
                }
            }
            throw new CCustomException("ErrorPlugIn00003", "Class not found: " + className);
        }
    }

    [ModuleType("Class")]
    internal class ClassModule : TypeModule
    {
        public override object BuildItem(object owner, ArrayList subItem)
        {
            // The base resolves the Type; passing true lets a non-public parameterless constructor
            // be used. Each call builds a new instance.
            return Activator.CreateInstance((Type)base.BuildItem(owner, subItem), true);
        }
    }
}
