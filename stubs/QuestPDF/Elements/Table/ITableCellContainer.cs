// Stand-in for QuestPDF (not served): a table cell; its content goes where the cell is composed.
using QuestPDF.Infrastructure;

namespace QuestPDF.Elements.Table
{
    public interface ITableCellContainer : IContainer
    {
    }
}
