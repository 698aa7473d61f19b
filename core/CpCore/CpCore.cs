/*
 * Contracts between a codeplug field definition and the converters (VCT*) and transforms (CPT*)
 * that turn its stored bytes into the value the user edits and back.
 */
using System.Collections;
using Pritatro.CommonTool.CPService;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.CpCore
{
    /// <summary>
    /// Converts a field's bytes into its stored value (CPValue) and back.
    /// </summary>
    public interface IValueCvt
    {
        object Unpack(byte[] cpValue, ICpField cpField);
        byte[] Pack(object dbValue, ICpField cpField);
        byte[] Pack(object dbValue, int bitLength, ICpField cpField);
    }

    public interface ICodeplug
    {
        CpModel CurrentModel { get; }
        string ModelId { get; }
    }

    public struct SListRangeItem
    {
        public int CpValue;
        public string Text;
    }

    public interface IRangeTable
    {
        ICollection AllRecords { get; }
        void GetListRange(out SListRangeItem[] items, string modelId, int[] cursor);
    }

    /// <summary>
    /// Definition of one codeplug field, shared by every row of a record set.
    /// </summary>
    public interface ICpField
    {
        int BitLength { get; }
        string FullPath { get; }
        ICodeplug OwnerCodeplug { get; }
        bool DimRelated { get; }
        IRangeTable RangeTable { get; }
        string UnPackTransform { get; }
        string PackTransform { get; }
    }

    /// <summary>
    /// Moves a field between its stored value (CPValue) and the value the user edits.
    /// </summary>
    public abstract class AbsCPT
    {
        protected ICpField cpField;

        public virtual bool IsStandardTransform
        {
            get { return true; }
        }

        public void Attach(ICpField field)
        {
            cpField = field;
        }

        public abstract void UnPack(IField dlField);
        public abstract void Pack(IField dlField);
    }
}
