/*
 * Horizontal links shared by the root and headers, forming the ring of active columns.
 */
namespace Sudoku.DancingLinks
{
    public interface IInRow
    {
        IInRow Left { get; set; }
        IInRow Right { get; set; }
    }
}
