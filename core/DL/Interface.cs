/*
 * The field tree of an opened codeplug, as the transforms and the radio functions see it.
 * GetField takes an absolute path such as /root/DynamicBlock/number_channels or a child's name.
 */
namespace Pritatro.CommonTool.DL.Interface
{
    public interface INode
    {
        string Name { get; }
        string FullName { get; }
        INode Parent { get; }
        INode GetChild(string name);
        IField GetField(string path);
        INode GetSet(string path);
    }

    public interface IRecSet : INode
    {
        /// <summary>
        /// Null when the row or the column does not exist.
        /// </summary>
        IField this[int row, string column] { get; }
    }

    public class RadioInfor
    {
        public string Model;
        public string Version;
        public string FirmwareVersion;
    }

    public interface IDocument
    {
        string Language { get; }
        RadioInfor RadioInfor { get; }
    }

    public interface IField : INode
    {
        /// <summary>
        /// The stored value, as the field's converter reads it from the bytes.
        /// </summary>
        object CPValue { get; set; }

        /// <summary>
        /// Sets the value the user edits.
        /// </summary>
        void SetFieldValue(object value);
        IDocument Document { get; }

        /// <summary>
        /// Row indexes of the record sets that hold the field, outermost first.
        /// </summary>
        int[] Cursor { get; }
    }

    public interface IBoolField : IField
    {
        bool Value { get; set; }
    }

    public interface IListField : IField
    {
        int AbsIndex { get; set; }
        string StrValue { get; }
    }

    public interface IRangeField : IField
    {
        double Value { get; set; }
        double Max { get; }
    }

    public interface IRefField : IField
    {
        int AbsIndex { get; set; }
    }

    public interface IStrField : IField
    {
        string Value { get; set; }
    }

    public interface IScanListField : IField
    {
        string Value { get; set; }
    }
}
