/*
 * Moves a numeric setting between its stored form and a range editing field as a double. It logs
 * an error naming the field when the field is not a range field or the stored value does not
 * parse.
 */
using System;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;
using CMT.Utility;

namespace Pritatro.CommonTool.CP.Transform
{
    public class CPTRange : AbsCPT
    {
        public CPTRange()
            : base()
        {
        }
        public override void UnPack(IField dlField)
        {
            if (dlField.CPValue != null)
            {
                double dValue;
                // The stored value is turned into text and parsed with the current culture's
                // number format, so an int 3 becomes 3.0. A null stored value leaves the field
                // untouched.
                if (dlField is IRangeField && Double.TryParse(dlField.CPValue.ToString(), out dValue))
                {
                    (dlField as IRangeField).Value = dValue;
                }
                else
                {
                    LogManager.GetLogger("UnPack_Logger").Error("Transform error:{0}", dlField.FullName);
                }
            }
        }
        public override void Pack(IField dlField)
        {
            if (dlField is IRangeField)
            {
                dlField.CPValue = (dlField as IRangeField).Value;
            }
            else
            {
                LogManager.GetLogger("Pack_Logger").Error("Transform error:{0}", dlField.FullName);
            }
        }
    }
}
