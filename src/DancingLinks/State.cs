/*
 * Carries one search's result: the candidate rows chosen on the current path, whether the search
 * should stop, and how many complete solutions were reached. FillWithSolution turns the chosen
 * rows back into cell values.
 */
using System;
using System.Collections.Generic;

namespace Sudoku.DancingLinks
{
    public class State
    {
        public List<Data> Solution;
        public bool Solved;
        public int Count;
        private bool reversed;

        public State()
        {
            Solution = new List<Data>();
            Solved = false;
            Count = 0;
            reversed = false;
        }

        public void FillWithSolution(ref Board board)
        {
            // The flag keeps a second call from reversing the list back.
            if (!reversed)
            {
                Solution.Reverse(); // break symmetry
                reversed = true;
            }

            foreach (Data node in Solution)
            {
                int row = -1;
                int column = -1;
                int value = -1;

                // Starts left of the chosen node and stops on reaching it, so that node's own
                // header is skipped. The other three constraints still name row, column and value,
                // whichever one was skipped; for example, skipping RC leaves RV and CV.
                Data current = node.Left;
                while (current != node)
                {
                    Header header = current.Header;
                    int v1 = header.V1;
                    int v2 = header.V2;

                    switch (header.Type)
                    {
                        case HeaderType.RC:
                            row = v1;
                            column = v2;
                            break;
                        case HeaderType.RV:
                            row = v1;
                            value = v2;
                            break;
                        case HeaderType.CV:
                            column = v1;
                            value = v2;
                            break;
                        // ZV gives a zone, which row and column already fix.
                        default:
                            break;
                    }

                    current = current.Left;
                }

                board[row, column].Value = value;
            }
        }
    }
}
