/*
 * An opened codeplug: its raw bytes and the field tree its definition describes. The definition
 * is an XML file:
 *   <Codeplug model="NVD40800" version="1" firmware="R01.00.07" series="ISNAMURNOME" codepage="1252"
 *             language="Fen_us" size="256">
 *     <Node name="root">
 *       <Node name="DynamicBlock">
 *         <Field name="number_channels" kind="Range" offset="1" bits="8" vct="VCTInteger" cpt="CPTRange" max="16"/>
 *         <Set name="ChannelBlock" rows="16" offset="32" stride="16"> ...fields, offsets within a row... </Set>
 * A file belongs to the definition whose model name its first bytes hold. Fields without an offset
 * are virtual: they hold no bytes and get their value from their transform. List items are
 * <Item value="2" text="..." row="..."/>; row limits an item to one row of a set when dim is set.
 * Unpacking converts every field's bytes with its converter (vct) into CPValue, then runs the
 * standard transforms, then the customized ones, which read the others' results. Packing runs the
 * transforms the same way and writes each converter's bytes back at the field's offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using CMT.Base;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.CPService;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.DL
{
    public class Document : IDocument, ICodeplug
    {
        private const string TransformAssembly = "Pritatro.CommonTool.CP.Transform";

        public string FileName { get; private set; }
        public byte[] Data { get; private set; }
        public Node Root { get; private set; }
        public List<Field> Fields = new List<Field>();
        public string Language { get; set; }
        public RadioInfor RadioInfor { get; private set; }
        public CpModel CurrentModel { get; private set; }

        public string ModelId
        {
            get { return CurrentModel.Model; }
        }

        /// <summary>
        /// Opens a codeplug file with the first of the definitions whose model it holds.
        /// </summary>
        public static Document Open(string fileName, IEnumerable<string> definitions)
        {
            byte[] data = File.ReadAllBytes(fileName);
            foreach (string definition in definitions)
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(definition);
                string model = xml.DocumentElement.GetAttribute("model");
                if (data.Length >= model.Length && Encoding.ASCII.GetString(data, 0, model.Length) == model)
                {
                    Document document = new Document(xml.DocumentElement, data);
                    document.FileName = fileName;
                    document.UnPack();
                    return document;
                }
            }
            throw new CCustomException("ErrorCodeplug00001", "No codeplug definition fits " + fileName);
        }

        private Document(XmlElement definition, byte[] data)
        {
            CurrentModel = new CpModel
            {
                Model = definition.GetAttribute("model"),
                Version = definition.GetAttribute("version"),
                Series = definition.GetAttribute("series"),
                Codepage = definition.GetAttribute("codepage")
            };
            CPServiceFactory.CpModelInfor.Register(CurrentModel);
            RadioInfor = new RadioInfor { Model = CurrentModel.Model, Version = CurrentModel.Version, FirmwareVersion = definition.GetAttribute("firmware") };
            Language = definition.HasAttribute("language") ? definition.GetAttribute("language") : "Fen_us";
            int size = int.Parse(definition.GetAttribute("size"));
            if (data.Length < size)
            {
                throw new CCustomException("ErrorCodeplug00002", "Codeplug holds " + data.Length + " bytes, its definition " + size);
            }
            Data = data;
            XmlElement root = definition.SelectSingleNode("Node") as XmlElement;
            Root = new Node(root.GetAttribute("name"), null, this);
            Build(root, Root, 0, new int[0], new Dictionary<XmlElement, CpFieldDef>());
        }

        private void Build(XmlElement element, Node parent, int baseOffset, int[] cursor, Dictionary<XmlElement, CpFieldDef> defs)
        {
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                string name = child.GetAttribute("name");
                int offset = baseOffset + (child.HasAttribute("offset") ? int.Parse(child.GetAttribute("offset")) : 0);
                switch (child.Name)
                {
                    case "Node":
                        Build(child, parent.Add(new Node(name, parent, this)), offset, cursor, defs);
                        break;
                    case "Set":
                        RecSet set = (RecSet)parent.Add(new RecSet(name, parent, this));
                        for (int row = 0; row < int.Parse(child.GetAttribute("rows")); row++)
                        {
                            Node rowNode = set.Add(new Node(name + "[" + row + "]", set, this));
                            Build(child, rowNode, offset + row * int.Parse(child.GetAttribute("stride")), cursor.Concat(new[] { row }).ToArray(), defs);
                        }
                        break;
                    case "Field":
                        CpFieldDef def;
                        if (!defs.TryGetValue(child, out def))
                        {
                            def = new CpFieldDef(child, parent, this);
                            defs[child] = def;
                        }
                        Field field = Field.Create(child.GetAttribute("kind"), name, parent, this);
                        field.Def = def;
                        field.Cursor = cursor;
                        field.Offset = child.HasAttribute("offset") ? offset : -1;
                        parent.Add(field);
                        Fields.Add(field);
                        break;
                }
            }
        }

        internal static object CreateTransform(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Type type = Type.GetType("Pritatro.CommonTool.CP.Transform." + name + ", " + TransformAssembly, true);
            return Activator.CreateInstance(type, true);
        }

        public void UnPack()
        {
            foreach (Field field in Fields.Where(f => f.Offset >= 0 && f.Def.Vct != null))
            {
                byte[] bytes = new byte[(field.Def.BitLength + 7) / 8];
                Array.Copy(Data, field.Offset, bytes, 0, bytes.Length);
                field.CPValue = field.Def.Vct.Unpack(bytes, field.Def);
            }
            RunTransforms(true);
        }

        public void Pack()
        {
            RunTransforms(false);
            foreach (Field field in Fields.Where(f => f.Offset >= 0 && f.Def.Vct != null))
            {
                byte[] bytes = field.Def.Vct.Pack(field.CPValue, field.Def);
                if (bytes != null)
                {
                    Array.Copy(bytes, 0, Data, field.Offset, Math.Min(bytes.Length, (field.Def.BitLength + 7) / 8));
                }
            }
        }

        private void RunTransforms(bool unPack)
        {
            foreach (bool standard in new[] { true, false })
            {
                foreach (Field field in Fields.Where(f => f.Def.Cpt != null && f.Def.Cpt.IsStandardTransform == standard))
                {
                    if (unPack)
                    {
                        field.Def.Cpt.UnPack(field);
                    }
                    else
                    {
                        field.Def.Cpt.Pack(field);
                    }
                }
            }
        }

        public void Save(string fileName)
        {
            Pack();
            File.WriteAllBytes(fileName, Data);
            FileName = fileName;
        }
    }

    /// <summary>
    /// Definition of one field, read from its element, with its converter, transform and list items.
    /// </summary>
    public class CpFieldDef : ICpField, IRangeTable
    {
        private readonly Document document;
        private readonly List<KeyValuePair<string, SListRangeItem>> items = new List<KeyValuePair<string, SListRangeItem>>();

        public int BitLength { get; private set; }
        public string FullPath { get; private set; }
        public bool DimRelated { get; private set; }
        public string UnPackTransform { get; private set; }
        public string PackTransform { get; private set; }
        public double Max { get; private set; }
        public IValueCvt Vct { get; private set; }
        public AbsCPT Cpt { get; private set; }

        public CpFieldDef(XmlElement element, Node parent, Document document)
        {
            this.document = document;
            FullPath = parent.FullName + "/" + element.GetAttribute("name");
            BitLength = element.HasAttribute("bits") ? int.Parse(element.GetAttribute("bits")) : 0;
            DimRelated = element.GetAttribute("dim") == "true";
            UnPackTransform = element.GetAttribute("unpack");
            PackTransform = element.GetAttribute("pack");
            Max = element.HasAttribute("max") ? double.Parse(element.GetAttribute("max")) : double.MaxValue;
            foreach (XmlElement item in element.SelectNodes("Item"))
            {
                items.Add(new KeyValuePair<string, SListRangeItem>(item.GetAttribute("row"),
                    new SListRangeItem { CpValue = int.Parse(item.GetAttribute("value")), Text = item.GetAttribute("text") }));
            }
            Vct = (IValueCvt)Document.CreateTransform(element.GetAttribute("vct"));
            Cpt = (AbsCPT)Document.CreateTransform(element.GetAttribute("cpt"));
            if (Cpt != null)
            {
                Cpt.Attach(this);
            }
        }

        public ICodeplug OwnerCodeplug
        {
            get { return document; }
        }

        public IRangeTable RangeTable
        {
            get { return this; }
        }

        public ICollection AllRecords
        {
            get { return items; }
        }

        /// <summary>
        /// Gives null items when the field has none; with dim set, only the items of the cursor's row
        /// and those without a row.
        /// </summary>
        public void GetListRange(out SListRangeItem[] listItems, string modelId, int[] cursor)
        {
            listItems = items.Count == 0 ? null : items
                .Where(i => !DimRelated || i.Key == "" || (cursor.Length > 0 && i.Key == cursor[cursor.Length - 1].ToString()))
                .Select(i => i.Value).ToArray();
        }
    }
}
