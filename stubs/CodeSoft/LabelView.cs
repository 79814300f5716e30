// Stand-in for the interfaces of the label program's LabelView automation (no implementation:
// LabelPrint receives them from the host by class id).
namespace LabelView
{
    public interface ILabelApplication
    {
        bool Visible { get; set; }
        object ActiveDocument();
        void Quit();
    }

    public interface ILabelDocument
    {
        object LabelFields { get; }
        string BrowseLabel();
        int Open(string FileName, bool ReadOnly);
        bool PrintLabel(int Quantity, object Param1, object Param2, object Param3, object Param4, object Param5, object Param6);
    }

    public interface ILabelFields
    {
        int Count { get; }
        object Item(object Index);
    }

    public interface ILabelField
    {
        string Name { get; }
        string DataSource { get; }
        string Value { get; set; }
    }
}
