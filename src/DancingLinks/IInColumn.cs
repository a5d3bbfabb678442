/*
 * Vertical links shared by headers and data nodes, so one column ring holds both.
 */
namespace Sudoku.DancingLinks
{
    public interface IInColumn
    {
        IInColumn Up { get; set; }
        IInColumn Down { get; set; }
    }
}
