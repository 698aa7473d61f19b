/*
 * Runs conversions supplied by plug-ins, looked up by the method names configured on cpField. On
 * the first UnPack or Pack, InitTransformFuncIfNeed resolves both names through
 * TransformFuncFactory, caches the delegates and logs an error for each configured name that has
 * no match. TransformFuncFactory gathers the plug-in types once, in its static constructor, and
 * binds the first public method found with the requested name. A delegate that returns null leaves
 * the field unchanged.
 */
using System; 
using CMT.Utility;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.ConfigManager;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.CP.Transform
{
    class CPTCustomized : AbsCPT
    {
        public CPTCustomized() { }

        public override bool IsStandardTransform
        {
            get { return false; }
        }

        /// <summary>
        /// Cached per instance; each stays null when no name is configured or the lookup fails.
        /// </summary>
        DeleTransform unPackFunc;
        DeleTransform packFunc;

        private void InitTransformFuncIfNeed()
        {
            // If either delegate is already set, the class counts as initialized, so the other
            // name is not looked up again. If neither was found, the lookup and its error log
            // repeat on every call.
            if (unPackFunc != null ||
                packFunc != null)
            { return; }

            if (!string.IsNullOrEmpty(cpField.UnPackTransform))
            {
                unPackFunc = TransformFuncFactory.GetTransformFunc(cpField.UnPackTransform);
                if (unPackFunc == null)
                {
                    LogManager.GetLogger("UnPack_Logger").Error(
                        "{0} transform can't found function:{1}",
                        cpField.FullPath,
                        cpField.UnPackTransform);
                } 
            }
            
            if (!string.IsNullOrEmpty(cpField.PackTransform))
            {
                packFunc = TransformFuncFactory.GetTransformFunc(cpField.PackTransform);
                if (packFunc == null)
                {
                    LogManager.GetLogger("Pack_Logger").Error(
                        "{0} Transform can't found function:{1}",
                        cpField.FullPath,
                        cpField.PackTransform);
                }
            }
        }

        public override void UnPack(IField dlField)
        {
            InitTransformFuncIfNeed();

            if (unPackFunc != null)
            {
                // The delegate receives the field itself; its result goes to the display side
                // through SetFieldValue.
                object resultValue = unPackFunc(dlField);
                if (resultValue != null)
                {
                    dlField.SetFieldValue(resultValue);
                }
            }
        }

        public override void Pack(IField dlField)
        {
            InitTransformFuncIfNeed();

            if (packFunc != null)
            {
                object resultValue = packFunc(dlField);
                if (resultValue != null)
                {
                    // Pack writes to CPValue, the raw stored side, the reverse of UnPack.
                    dlField.CPValue = resultValue; 
                }
            }
        }
    }

    internal delegate object DeleTransform(IField dlField);

    static class TransformFuncFactory
    {
        static Type[] transformTypes = null;

        static TransformFuncFactory()
        {
            IPlugInTreeNode transformFuncNode = PlugInTreeSingleton.PlugInTree.GetTreeNode(PlugInPath.CustomTransform);
            if (transformFuncNode != null)
            {
                transformTypes = transformFuncNode.BuildChildItems(null).ToArray(typeof(Type)) as Type[];            
            }
        }

        public static DeleTransform GetTransformFunc(string funcName)
        {
            if (string.IsNullOrEmpty(funcName))
            {
                return null; 
            }

            // Types are searched in plug-in order and the first one with a public method of this
            // name wins. The method must be static, take one IField and return object, otherwise
            // CreateDelegate throws.
            foreach (Type transformType in transformTypes)
            {
                System.Reflection.MethodInfo transformFuncInfo = transformType.GetMethod(funcName);
                if (transformFuncInfo != null)
                {
                    return System.Delegate.CreateDelegate(typeof(DeleTransform), transformFuncInfo) as DeleTransform; 
                }
            }

            return null;
        }
    }

    
}
