/*
 * Entry to the ring of active headers; Right pointing back at the root means every constraint is
 * met.
 */
namespace Sudoku.DancingLinks
{
    public class Root : IInRow
    {
        public Root()
        {
            Left = this;
            Right = this;
        }

        public IInRow Left { get; set; }
        public IInRow Right { get; set; }

        /// <summary>
        /// Picks the header with the fewest nodes left, keeping the first met on a tie. It needs at
        /// least one header in the ring.
        /// </summary>
        public Header ChooseColumn()
        {
            Header selected = (Header)this.Right;

            IInRow column = this.Right;
            while (column != this)
            {
                Header head = (Header)column;
                if (head.S < selected.S)
                {
                    selected = head;
                }
                column = column.Right;
            }

            return selected;
        }
    }
}
