/*
 * Converts a stored setting to a yes/no editing field and back. UnPack fills the field from the
 * stored value, and Pack writes the field's flag back. Both log an error naming the field when it
 * is not a flag field.
 */
using System;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;
using CMT.Utility;

namespace Pritatro.CommonTool.CP.Transform
{
    public class CPTBool : AbsCPT
    {
          public CPTBool()
            : base()
        {
        }
        public override void UnPack(IField dlField)
        {
            // A null stored value leaves the field unchanged and logs nothing.
            if (dlField.CPValue != null)
            {
                // A stored bool is taken as is. Otherwise integer text is accepted, and any
                // nonzero number means true, so "2" gives true and "0" gives false.
                if (dlField is IBoolField && dlField.CPValue is bool)
                {
                    (dlField as IBoolField).Value = (bool)dlField.CPValue;
                }
                else if (dlField is IBoolField && Int32.TryParse(dlField.CPValue.ToString(), out int iValue))
                {
                    (dlField as IBoolField).Value = Convert.ToBoolean(iValue);
                }
                else
                {
                    LogManager.GetLogger("UnPack_Logger").Error("Transform error:{0}", dlField.FullName);
                }
            }
        }
        public override void Pack(IField dlField)
        {
            if (dlField is IBoolField)
            {
                dlField.CPValue = (dlField as IBoolField).Value;
            }
            else
            {
                LogManager.GetLogger("Pack_Logger").Error("Transform error:{0}", dlField.FullName);
            }
        }
    }
}
