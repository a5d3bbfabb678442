/*
 * Tells which pair V1 and V2 hold: row-column, row-value, column-value or zone-value.
 */
namespace Sudoku.DancingLinks
{
    public enum HeaderType
    {
        RC,
        RV,
        CV,
        ZV
    }
}
