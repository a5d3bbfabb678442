/*
 * Column header of the exact-cover matrix for one constraint, named by Type and the pair V1, V2,
 * with S counting the nodes still in its column. CoverColumn and UncoverColumn must be paired in
 * exact reverse order for the links to come back.
 */
using System;

namespace Sudoku.DancingLinks
{
    public class Header : IInRow, IInColumn
    {
        public int S;
        public HeaderType Type;
        public int V1;
        public int V2;

        public Header(Root root, HeaderType type, int v1, int v2)
        {
            // Each new header is placed straight after the root, so headers end up in reverse
            // order of creation.
            Right = root.Right;
            Left = root;
            Up = this;
            Down = this;
            S = 0;
            Type = type;
            V1 = v1;
            V2 = v2;

            Left.Right = this;
            Right.Left = this;
        }

        public IInRow Left { get; set; }
        public IInRow Right { get; set; }
        public IInColumn Up { get; set; }
        public IInColumn Down { get; set; }

        /// <summary>
        /// Unlinks the header from the header ring, then unlinks every other node of each row
        /// crossing this column from its own column. This column's own nodes keep their links,
        /// which lets UncoverColumn walk back through them.
        /// </summary>
        public void CoverColumn()
        {
            Right.Left = Left;
            Left.Right = Right;

            IInColumn row = this.Down;
            while (row != this)
            {
                Data data = (Data)row;
                Data column = data.Right;
                while (column != data)
                {
                    column.Down.Up = column.Up;
                    column.Up.Down = column.Down;
                    column.Header.S--;
                    column = column.Right;
                }

                row = row.Down;
            }
        }

        /// <summary>
        /// Walks up and left, the reverse of CoverColumn's down and right, so each node is relinked
        /// in the opposite order it was removed.
        /// </summary>
        public void UncoverColumn()
        {
            IInColumn row = this.Up;
            while (row != this)
            {
                Data data = (Data)row;
                Data column = data.Left;
                while (column != data)
                {
                    column.Header.S++;
                    column.Up.Down = column;
                    column.Down.Up = column;
                    column = column.Left;
                }

                row = row.Up;
            }

            Right.Left = this;
            Left.Right = this;
        }
    }
}
