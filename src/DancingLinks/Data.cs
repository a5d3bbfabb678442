/*
 * One node of the exact-cover matrix. It joins a circular row of nodes to its left and right, is
 * spliced into its header's column just below the header, and raises the header's count S.
 */
namespace Sudoku.DancingLinks
{
    public class Data : IInColumn
    {
        public Data(Data left, Data right, Header header)
        {
            // A null neighbour makes the node a ring of one, the first node of a new row.
            if (left == null)
            {
                left = this;
            }
            if (right == null)
            {
                right = this;
            }

            Left = left;
            Right = right;
            Up = header;
            Down = header.Down;
            Header = header;
            Header.S++;

            Down.Up = this;
            Up.Down = this;
            Left.Right = this;
            Right.Left = this;
        }

        public Data Left { get; set; }
        public Data Right { get; set; }
        public IInColumn Up { get; set; }
        public IInColumn Down { get; set; }

        public Header Header { get; set; }
    }
}
