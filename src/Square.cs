/*
 * One cell: its fixed row, column and zone plus a mutable value, where Empty (0) means no digit.
 * The internal constructors keep creation inside the assembly.
 */
namespace Sudoku
{
    public class Square
    {
        public readonly int Row;
        public readonly int Column;
        public readonly int Zone;
        public int Value;
        public static readonly int Empty = 0;

        internal Square(int row, int column, int zone) : this(row, column, zone, Square.Empty) { }
        internal Square(int row, int column, int zone, int val)
        {
            Row = row;
            Column = column;
            Zone = zone;
            Value = val;
        }

        public bool IsEmpty()
        {
            return Value == Square.Empty;
        }

        public void SetEmpty()
        {
            Value = Square.Empty;
        }
    }

}
