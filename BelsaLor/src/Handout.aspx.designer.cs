namespace BelsaLor
{
    public partial class Handout
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label serial_number;
        protected global::System.Web.UI.WebControls.Label radio_model;
        protected global::System.Web.UI.WebControls.Label menu_item_1;
        protected global::System.Web.UI.WebControls.Label menu_item_2;
        protected global::System.Web.UI.WebControls.Label menu_item_3;
        protected global::System.Web.UI.WebControls.Label menu_item_4;
        protected global::System.Web.UI.WebControls.Table ChannelsTable;
        protected global::System.Web.UI.WebControls.Label dealer;
        protected global::System.Web.UI.WebControls.Label note;
        protected global::System.Web.UI.WebControls.Label contact;
    }
}
