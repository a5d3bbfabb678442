/*
 * Solves and generates puzzles by turning a Board into an exact-cover matrix of cell, row, column
 * and zone constraints and searching it with dancing links. TrySolve and HasMultipleSolutions each
 * validate, build a fresh matrix with GetMatrix and run SearchSolution. A search that stops early
 * leaves its matrix covered, so matrices are never reused. CreateSudoku fills a random solved
 * grid, empties squares in halving batches, then tries the rest one at a time.
 */
using System;
using System.Collections.Generic;
using Sudoku.DancingLinks;

namespace Sudoku
{

    public class Sudoku
    {
        private Random random;

        public Sudoku()
        {
            random = new Random();
        }

        /// <summary>
        /// On success the solution is written into the board's own Squares; on false the board is
        /// unchanged.
        /// </summary>
        public bool TrySolve(ref Board board)
        {
            if (!IsValid(board))
            {
                return false;
            }

            Root root = GetMatrix(board);
            State state = new State();
            SearchSolution(ref root, ref state, false);

            if (!state.Solved)
            {
                return false;
            }

            state.FillWithSolution(ref board);

            return true;
        }

        /// <summary>
        /// Each filled square is emptied for the check, because IsPossible rejects filled cells,
        /// and its value is put back either way. An empty board is valid.
        /// </summary>
        public bool IsValid(Board board)
        {
            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    Square square = board[r, c];
                    if (!square.IsEmpty())
                    {
                        int val = square.Value;
                        square.SetEmpty();
                        bool valid = board.IsPossible(r, c, val);
                        square.Value = val;
                        if (!valid)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The search stops at a second solution, so Count is 0, 1 or 2. An invalid board gives
        /// false.
        /// </summary>
        public bool HasMultipleSolutions(Board board)
        {
            if (!IsValid(board))
            {
                return false;
            }

            Root root = GetMatrix(board);
            State state = new State();
            SearchSolution(ref root, ref state, true);

            return state.Count > 1;
        }

        public Board CreateSudoku()
        {
            Board board = GetRandomPuzzle();

            List<Square> squares;
            // MiniSize rounds of batch removal, each over a fresh shuffle of the squares still
            // filled.
            for (int i = 0; i < Board.MiniSize; i++)
            {
                squares = GetNonEmptySquares(board);
                Shuffle(ref squares);
                ConvergeToSudoku(ref board, ref squares);
            }

            squares = GetNonEmptySquares(board);
            Shuffle(ref squares);
            RemoveSquaresOneByOne(ref board, ref squares);

            return board;
        }

        /// <summary>
        /// Empties a square only when no other value in that cell leads to a solution, so the
        /// remaining givens still force that value.
        /// </summary>
        private void RemoveSquaresOneByOne(ref Board board, ref List<Square> squaresToRemove)
        {
            foreach (Square square in squaresToRemove)
            {
                if (!HasOtherSolution(board, square))
                {
                    square.SetEmpty();
                }
            }
        }

        /// <summary>
        /// Halving search over the shuffled list. The tail batch is emptied while the board has one
        /// solution, or refilled from solution while it has several. If that flips uniqueness, the
        /// list shrinks to the batch and the state flips; otherwise the batch is settled and
        /// dropped. The caller's list is changed.
        /// </summary>
        private void ConvergeToSudoku(ref Board board, ref List<Square> squaresToRemove)
        {
            Board solution = new Board(board);
            bool uniqueSolution = !HasMultipleSolutions(board);
            List<Square> squares = squaresToRemove;
            while (squares.Count > 0)
            {
                List<Square> squaresSubset;

                int count = squares.Count;
                // Example: 20 squares give 10, capped at 9, so beginIndex is 11 and the batch is
                // indexes 11 to 19. One square gives 0, raised to 1, with beginIndex 0.
                int subsetCount = (int)(0.5 * count);
                subsetCount = Math.Min(Board.Size, subsetCount);
                subsetCount = Math.Max(1, subsetCount);

                int beginIndex = count - subsetCount;
                squaresSubset = squares.GetRange(beginIndex, subsetCount);

                if (uniqueSolution)
                {
                    foreach (Square square in squaresSubset)
                    {
                        square.SetEmpty();
                    }

                    if (HasMultipleSolutions(board))
                    {
                        // Putting back the last square restores the previous board, which had one
                        // solution.
                        if (count == 1)
                        {
                            Square square = squares[0];
                            square.Value = solution[square.Row, square.Column].Value;
                            break;
                        }

                        // Keeps only the batch, still empty, to find which of its squares must
                        // return.
                        squares.RemoveRange(0, beginIndex);
                        uniqueSolution = false;
                    }
                    else
                    {
                        squares.RemoveRange(beginIndex, subsetCount);
                    }
                }
                else
                {
                    foreach (Square square in squaresSubset)
                    {
                        square.Value = solution[square.Row, square.Column].Value;
                    }

                    if (!HasMultipleSolutions(board))
                    {
                        // Refilling every remaining square made the board unique, so nothing is
                        // left to narrow.
                        if (count == squaresSubset.Count)
                        {
                            break;
                        }

                        // Keeps only the batch, now refilled, to find which of its squares can be
                        // emptied again.
                        squares.RemoveRange(0, beginIndex);
                        uniqueSolution = true;
                    }
                    else
                    {
                        squares.RemoveRange(beginIndex, subsetCount);
                    }
                }
            }
        }

        /// <summary>
        /// With uniquenessSearch false the first full cover stops the search; with true the second
        /// does. On stopping, the returns skip every uncover and RemoveAt, so Solution keeps the
        /// chosen rows.
        /// </summary>
        private void SearchSolution(ref Root root, ref State state, bool uniquenessSearch)
        {
            if (root.Right == root)
            {
                state.Count++;
                if (!uniquenessSearch || state.Count > 1)
                {
                    state.Solved = true;
                }
                return;
            }

            // Fewest candidates first keeps branching small; a column with S of 0 runs the loop
            // zero times and forces a backtrack.
            Header column = root.ChooseColumn();
            column.CoverColumn();

            for (IInColumn candidate = column.Down; candidate != column; candidate = candidate.Down)
            {
                Data data = (Data)candidate;
                state.Solution.Add(data);

                // A chosen row also meets its other three constraints, so their columns are
                // covered too.
                for (Data column_data = data.Right; column_data != data; column_data = column_data.Right)
                {
                    column_data.Header.CoverColumn();
                }

                SearchSolution(ref root, ref state, uniquenessSearch);
                if (state.Solved)
                {
                    return;
                }

                state.Solution.RemoveAt(state.Solution.Count - 1);

                // Leftward, the reverse of the covering order, as the links require.
                for (Data column_data = data.Left; column_data != data; column_data = column_data.Left)
                {
                    column_data.Header.UncoverColumn();
                }
            }

            column.UncoverColumn();
        }

        /// <summary>
        /// TrySolve rejects a value that clashes with the other givens through IsValid, so true
        /// means a full solution exists with a different value here.
        /// </summary>
        private bool HasOtherSolution(Board board, Square square)
        {
            Board copy = new Board(board);
            int row = square.Row;
            int column = square.Column;
            int val = square.Value;
            for (int v = 1; v <= Board.Size; v++)
            {
                if (v == val)
                {
                    continue;
                }
                copy[row, column].Value = v;
                if (TrySolve(ref copy))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fisher–Yates: each pass swaps a random square from the unshuffled front into the last
        /// open slot.
        /// </summary>
        private void Shuffle(ref List<Square> squares)
        {
            for (int offset = squares.Count; offset > 1; offset--)
            {
                int index = random.Next(offset);
                Square tmp = squares[index];
                squares[index] = squares[offset - 1];
                squares[offset - 1] = tmp;
            }
        }

        /// <summary>
        /// Places each value once in a random cell, where a later value can overwrite an earlier
        /// one. Distinct values never clash, so only an unsolvable placement forces a retry, and
        /// TrySolve fills the accepted board completely.
        /// </summary>
        private Board GetRandomPuzzle()
        {
            Board board;
            do
            {
                board = new Board();
                for (int val = 1; val <= Board.Size; val++)
                {
                    int row = random.Next(Board.Size) + 1;
                    int column = random.Next(Board.Size) + 1;
                    board[row, column].Value = val;
                }
            } while (!TrySolve(ref board));
            return board;
        }

        private List<Square> GetNonEmptySquares(Board board)
        {
            List<Square> squares = new List<Square>();
            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    if (!board[r, c].IsEmpty())
                    {
                        squares.Add(board[r, c]);
                    }
                }
            }
            return squares;
        }

        /// <summary>
        /// Builds 4 × Size × Size headers. Each empty cell and allowed value gets a four-node row,
        /// while each given covers its four columns.
        /// </summary>
        private Root GetMatrix(Board board)
        {
            Root root = new Root();
            int size = Board.Size;
            Header[,] rcMatrix = new Header[size, size];
            Header[,] rvMatrix = new Header[size, size];
            Header[,] cvMatrix = new Header[size, size];
            Header[,] zvMatrix = new Header[size, size];

            for (int i = 1; i <= size; i++)
            {
                for (int j = 1; j <= size; j++)
                {
                    // Index pairs: rc is row, column; rv is row, value; cv is column, value; zv is
                    // zone, value, each shifted to 0-based.
                    rcMatrix[i - 1, j - 1] = new Header(root, HeaderType.RC, i, j);
                    rvMatrix[i - 1, j - 1] = new Header(root, HeaderType.RV, i, j);
                    cvMatrix[i - 1, j - 1] = new Header(root, HeaderType.CV, i, j);
                    zvMatrix[i - 1, j - 1] = new Header(root, HeaderType.ZV, i, j);
                }
            }

            for (int r = 1; r <= size; r++)
            {
                for (int c = 1; c <= size; c++)
                {
                    for (int v = 1; v <= size; v++)
                    {
                        if (board.IsPossible(r, c, v))
                        {
                            int z = board[r, c].Zone;

                            // Going right, the ring reads rc, rv, cv, zv, since each new node goes
                            // just left of rc_Node.
                            Data rc_Node = new Data(null, null, rcMatrix[r - 1, c - 1]);
                            Data rv_Node = new Data(rc_Node, rc_Node, rvMatrix[r - 1, v - 1]);
                            Data cv_Node = new Data(rv_Node, rc_Node, cvMatrix[c - 1, v - 1]);
                            Data zv_Node = new Data(cv_Node, rc_Node, zvMatrix[z - 1, v - 1]);
                        }
                        else if (board[r, c].Value == v)
                        {
                            // A given meets its four constraints, which have no candidate rows, so
                            // their columns leave the list the search must exhaust. A constraint
                            // that no candidate can meet stays, and the search backtracks on it.
                            rcMatrix[r - 1, c - 1].CoverColumn();
                            rvMatrix[r - 1, v - 1].CoverColumn();
                            cvMatrix[c - 1, v - 1].CoverColumn();
                            zvMatrix[board[r, c].Zone - 1, v - 1].CoverColumn();
                        }
                    }
                }
            }

            return root;
        }
    }


}
