/*
 * Shows a raw millisecond count as seconds and stores seconds back as milliseconds.
 */
using System;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.CP.Transform
{
    class CPTTimer : AbsCPT
    {
        public override void UnPack(IField dlField)
        {
            (dlField as IRangeField).Value = Convert.ToInt32(dlField.CPValue) / 1000.0;
        }

        public override void Pack(IField dlField)
        {
            // For example, 2.5 seconds is stored as 2500.
            dlField.CPValue = (dlField as IRangeField).Value * 1000;
        }
    }
}
