// Stand-in for the Microsoft.mshtml interop assembly: the interface types through which the code reads the
// selected text of a WebBrowser's document. Nothing here implements them; the document offers them.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLSelectionObject selection { get; }
    }

    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    public interface IHTMLTxtRange
    {
        string text { get; set; }
    }
}
