// Stands in for the AJAX Control Toolkit, which is not to be had here: the two extenders that the pages use.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    // Shows the popup control in a response where Show() was called, and hides it otherwise.
    public class ModalPopupExtender : Control
    {
        bool shown;
        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }

        public void Show()
        {
            shown = true;
        }

        protected override void OnPreRender(EventArgs e)
        {
            NamingContainer.FindControl(PopupControlID).Visible = shown;
            base.OnPreRender(e);
        }
    }

    // Posts {"prefixText": ...} to the page's ServiceMethod as the target box is typed in,
    // and offers the names that come back in a datalist under the box.
    public class AutoCompleteExtender : Control
    {
        public string TargetControlID { get; set; }
        public string ServiceMethod { get; set; }
        public int MinimumPrefixLength { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            string box = NamingContainer.FindControl(TargetControlID).ClientID;
            writer.Write("<datalist id=\"" + box + "_list\"></datalist><script>(() => { const box = document.getElementById('" + box + "');"
                + " box.setAttribute('list', '" + box + "_list'); box.oninput = () => box.value.length >= " + MinimumPrefixLength
                + " && fetch(location.pathname + '/" + ServiceMethod + "', { method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify({ prefixText: box.value }) })"
                + ".then(r => r.json()).then(j => box.list.replaceChildren(...j.d.map(n => new Option(n)))); })();</script>");
        }
    }
}
