/*
 * Nodes, record sets and the field kinds of the codeplug field tree. Each kind keeps the value the
 * user edits beside the stored CPValue; Text shows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.DL
{
    /// <summary>
    /// A named node of the codeplug field tree. Children keep the order they were added in, and
    /// lookups by name return the first match, so when two children share a name the second cannot
    /// be reached by name.
    /// </summary>
    public class Node : INode
    {
        /// <summary>
        /// Gives absolute paths their starting point (document.Root) and lets Field expose the
        /// owning document.
        /// </summary>
        protected readonly Document document;
        private readonly List<Node> children = new List<Node>();

        public string Name { get; private set; }
        public INode Parent { get; private set; }

        public Node(string name, Node parent, Document document)
        {
            Name = name;
            Parent = parent;
            this.document = document;
        }

        public string FullName
        {
            // Rebuilt on each call by walking up the parents. For example, a root named root gives
            // /root, and its child DynamicBlock gives /root/DynamicBlock.
            get { return Parent == null ? "/" + Name : Parent.FullName + "/" + Name; }
        }

        /// <summary>
        /// Returns the child so Build can add a node and recurse into it in one step. For a RecSet,
        /// the order of adding is the row order that the indexer relies on.
        /// </summary>
        internal Node Add(Node child)
        {
            children.Add(child);
            return child;
        }

        internal IList<Node> Children
        {
            get { return children; }
        }

        public INode GetChild(string name)
        {
            return children.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// A path starting with / is resolved from the root, anything else from this node.
        /// </summary>
        private INode Find(string path)
        {
            INode node = this;
            // RemoveEmptyEntries drops the empty name before the leading slash and any doubled
            // slashes. An empty path leaves this node unchanged.
            string[] names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            int start = 0;
            if (path.StartsWith("/"))
            {
                // Root itself stands for the first name, so that name is skipped and never
                // compared. The path / resolves to Root.
                node = document.Root;
                start = 1;
            }
            // The walk stops at the first name that has no match, and null is returned.
            for (int i = start; i < names.Length && node != null; i++)
            {
                node = node.GetChild(names[i]);
            }
            return node;
        }

        public IField GetField(string path)
        {
            // Null when the path resolves to a plain node or a set, not only when nothing is
            // found.
            return Find(path) as IField;
        }

        public INode GetSet(string path)
        {
            return Find(path) as IRecSet;
        }
    }

    public class RecSet : Node, IRecSet
    {
        public RecSet(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        public IField this[int row, string column]
        {
            // Build adds one row node per row, in order, so Children[row] is that row's node, for
            // example ChannelBlock[3] for row 3. The column is then looked up among that row's
            // children by name.
            get { return row >= 0 && row < Children.Count ? Children[row].GetChild(column) as IField : null; }
        }
    }

    public abstract class Field : Node, IField
    {
        /// <summary>
        /// One definition is shared by the fields that Build creates from the same element in every
        /// row of a set.
        /// </summary>
        public CpFieldDef Def { get; internal set; }
        /// <summary>
        /// -1 marks a virtual field, which UnPack and Pack skip.
        /// </summary>
        public int Offset { get; internal set; }
        public int[] Cursor { get; internal set; }
        /// <summary>
        /// Holds whatever the converter returned, and is handed back to that converter when
        /// packing.
        /// </summary>
        public object CPValue { get; set; }

        protected Field(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        public IDocument Document
        {
            get { return document; }
        }

        public abstract string Text { get; }
        public abstract void SetFieldValue(object value);

        /// <summary>
        /// A missing kind attribute reads as an empty string, so that field, like any unknown kind,
        /// becomes a RawField.
        /// </summary>
        internal static Field Create(string kind, string name, Node parent, Document document)
        {
            switch (kind)
            {
                case "Bool": return new BoolField(name, parent, document);
                case "List": return new ListField(name, parent, document);
                case "Range": return new RangeField(name, parent, document);
                case "Ref": return new RefField(name, parent, document);
                case "Str": return new StrField(name, parent, document);
                case "ScanList": return new ScanListField(name, parent, document);
                default: return new RawField(name, parent, document);
            }
        }
    }

    public class RawField : Field
    {
        private object value;

        public RawField(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        public override string Text
        {
            get
            {
                // A value set by the user takes precedence over the stored CPValue. For example,
                // bytes 0x0A, 0xFF display as 0A-FF.
                object shown = value ?? CPValue;
                return shown is byte[] ? BitConverter.ToString((byte[])shown) : Convert.ToString(shown);
            }
        }

        public override void SetFieldValue(object value)
        {
            this.value = value;
        }
    }

    public class BoolField : Field, IBoolField
    {
        public bool Value { get; set; }

        public BoolField(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        public override string Text
        {
            get { return Value.ToString(); }
        }

        public override void SetFieldValue(object value)
        {
            Value = Convert.ToBoolean(value);
        }
    }

    public class ListField : Field, IListField
    {
        public int AbsIndex { get; set; }

        public ListField(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        /// <summary>
        /// The text of the chosen item, or the index itself when the field has no such item.
        /// </summary>
        public string StrValue
        {
            get
            {
                Pritatro.CommonTool.CpCore.SListRangeItem[] items;
                // AbsIndex indexes the filtered list, not CpValue. For a dim field in row 2, the
                // list holds the items without a row plus those of row 2, and AbsIndex 1 picks the
                // second of these.
                Def.GetListRange(out items, document.ModelId, Cursor);
                return items != null && AbsIndex >= 0 && AbsIndex < items.Length ? items[AbsIndex].Text : AbsIndex.ToString();
            }
        }

        public override string Text
        {
            // For example, AbsIndex 2 whose item reads High gives "2 High". With no such item it
            // gives "2 2".
            get { return AbsIndex + " " + StrValue; }
        }

        public override void SetFieldValue(object value)
        {
            // Convert rounds a double to the nearest even integer, so 2.5 becomes 2, and null
            // becomes 0.
            AbsIndex = Convert.ToInt32(value);
        }
    }

    public class RangeField : Field, IRangeField
    {
        public double Value { get; set; }

        public RangeField(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        public double Max
        {
            // The definition's max attribute, or double.MaxValue when that attribute is absent.
            get { return Def.Max; }
        }

        public override string Text
        {
            get { return Value.ToString(); }
        }

        public override void SetFieldValue(object value)
        {
            Value = Convert.ToDouble(value);
        }
    }

    public class RefField : Field, IRefField
    {
        public int AbsIndex { get; set; }

        public RefField(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        public override string Text
        {
            get { return AbsIndex.ToString(); }
        }

        public override void SetFieldValue(object value)
        {
            AbsIndex = Convert.ToInt32(value);
        }
    }

    public class StrField : Field, IStrField
    {
        public string Value { get; set; }

        public StrField(string name, Node parent, Document document) : base(name, parent, document)
        {
        }

        public override string Text
        {
            // Null until a value has been set.
            get { return Value; }
        }

        public override void SetFieldValue(object value)
        {
            Value = Convert.ToString(value);
        }
    }

    /// <summary>
    /// Shares StrField's storage and conversion. As a separate type, it is what Create returns for
    /// the ScanList kind and what IScanListField resolves to.
    /// </summary>
    public class ScanListField : StrField, IScanListField
    {
        public ScanListField(string name, Node parent, Document document) : base(name, parent, document)
        {
        }
    }
}
