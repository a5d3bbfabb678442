/*
 * Holds a Size by Size grid of Square objects, addressed with 1-based row and column, and answers
 * whether a value may go in a cell under the row, column and zone rules. The constructor gives
 * each Square its fixed zone number. The copy constructor copies only values onto fresh Squares,
 * so a copy can be changed without touching the source.
 */
namespace Sudoku
{
    public class Board
    {
        /// <summary>
        /// Stored 0-based; the indexer shifts by one, so every caller uses 1 through Size.
        /// </summary>
        private Square[,] board;
        public static readonly int MiniSize = 3;
        public static readonly int Size = Board.MiniSize * Board.MiniSize;

        public Board()
        {
            board = new Square[Size, Size];
            for (int r = 1; r <= Size; r++)
            {
                for (int c = 1; c <= Size; c++)
                {
                    this[r, c] = new Square(r, c, Zone(r, c));
                }
            }
        }

        public Board(Board rhs) : this()
        {
            for (int r = 1; r <= Size; r++)
            {
                for (int c = 1; c <= Size; c++)
                {
                    this[r, c].Value = rhs[r, c].Value;
                }
            }
        }

        public Square this[int row, int column]
        {
            get
            {
                return board[row - 1, column - 1];
            }

            set
            {
                board[row - 1, column - 1] = value;
            }
        }

        /// <summary>
        /// True only when the cell is empty and val appears nowhere in its row, column or zone. A
        /// filled cell always gives false, so checking a given against its own board means emptying
        /// the cell first.
        /// </summary>
        public bool IsPossible(int row, int column, int val)
        {
            return this[row, column].IsEmpty() 
                   && IsPossibleInRow(row, val) 
                   && IsPossibleInColumn(column, val) 
                   && IsPossibleInZone(Zone(row, column), val);
        }

        private bool IsPossibleInRow(int row, int val)
        {
            for (int c = 1; c <= Size; c++)
            {
                if (this[row, c].Value == val)
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsPossibleInColumn(int column, int val)
        {
            for (int r = 1; r <= Size; r++)
            {
                if (this[r, column].Value == val)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Scans the MiniSize by MiniSize block that starts at the cell given by ZoneFirstRow and
        /// ZoneFirstColumn; the last bounds are exclusive.
        /// </summary>
        private bool IsPossibleInZone(int zone, int val)
        {
            int firstRow = ZoneFirstRow(zone);
            int lastRow = firstRow + Board.MiniSize;

            int firstColumn = ZoneFirstColumn(zone);
            int lastColumn = firstColumn + Board.MiniSize;

            for (int r = firstRow; r < lastRow; r++)
            {
                for (int c = firstColumn; c < lastColumn; c++)
                {
                    if (this[r, c].Value == val)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Numbers zones 1 to Size left to right, then top to bottom. Example: row 5, column 8
        /// gives (4/3)*3 + 7/3 + 1 = 3 + 2 + 1 = 6.
        /// </summary>
        private int Zone(int row, int column)
        {
            row--;
            column--;
            return row / Board.MiniSize * Board.MiniSize + column / Board.MiniSize + 1;
        }

        /// <summary>
        /// Inverse of Zone for the top row of the zone: zone 6 gives 5/3*3 + 1 = 4, and
        /// ZoneFirstColumn gives 5%3*3 + 1 = 7.
        /// </summary>
        private int ZoneFirstRow(int zone)
        {
            zone--;
            return zone / Board.MiniSize * Board.MiniSize + 1;
        }

        private int ZoneFirstColumn(int zone)
        {
            zone--;
            return zone % Board.MiniSize * Board.MiniSize + 1;
        }

    }

}
