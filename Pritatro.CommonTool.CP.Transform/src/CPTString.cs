/*
 * Copies a text setting between its stored value and a text editing field, logging an error naming
 * the field when it is not a text field.
 */
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;
using CMT.Utility;

namespace Pritatro.CommonTool.CP.Transform
{
    public class CPTString : AbsCPT
    {
        public CPTString()
            : base()
        {
        }
        public override void UnPack(IField dlField)
        {
            if (dlField.CPValue != null)
            {
                if (dlField is IStrField)
                {
                    (dlField as IStrField).Value = dlField.CPValue.ToString();
                }
                else
                {
                    LogManager.GetLogger("UnPack_Logger").Error("Transform error:{0}", dlField.FullName);
                }
            }
        }
        public override void Pack(IField dlField)
        {
            if (dlField is IStrField)
            {
                dlField.CPValue = (dlField as IStrField).Value;
            }
            else
            {
                LogManager.GetLogger("Pack_Logger").Error("Transform error:{0}", dlField.FullName);
            }
        }
    }
}
