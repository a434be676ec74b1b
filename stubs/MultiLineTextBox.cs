// Stand-in for how IIS's ASP.NET renders a multi-line TextBox. Mono writes the line break that
// opens the textarea and then the writer's indent tabs, which a browser keeps as part of the text,
// so each save of the form added a tab to the field; IIS writes the line break alone. Web.Config
// maps every asp:TextBox to this class (pages/tagMapping), which renders with an empty indent.
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

public class MultiLineTextBox : TextBox
{
    protected override void Render(HtmlTextWriter writer)
    {
        StringWriter text = new StringWriter();
        base.Render(new HtmlTextWriter(text, ""));
        writer.Write(text.ToString());
    }
}
