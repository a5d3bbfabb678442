/*
 * Moves boards between the view and the Sudoku engine: it fills the view with a new puzzle, solves
 * what the user entered, or clears every cell. Cell types record whether a value was given, typed
 * or solved.
 */
namespace Sudoku
{
    public class SudokuController
    {
        private ISudokuView view;
        private Sudoku sudoku;

        public SudokuController(ISudokuView view)
        {
            this.view = view;
            this.sudoku = new Sudoku();
        }

        public void CreateSudoku()
        {
            // Every cell becomes empty and USER first, so cells the new puzzle leaves empty keep
            // that type.
            Reset();
            Board board = sudoku.CreateSudoku();

            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    if (!board[r, c].IsEmpty())
                    {
                        int val = board[r, c].Value;
                        view.SetValue(r, c, val);
                        view.SetType(r, c, InputType.INITIAL);
                    }
                }
            }
        }

        public void Solve()
        {
            // Cells the view reports empty stay Square.Empty, so every filled cell, including
            // SOLUTION cells from an earlier solve, counts as a given.
            Board board = new Board();

            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    if (view.IsEmpty(r, c))
                    {
                        continue;
                    }
                    board[r, c].Value = view.GetValue(r, c);
                }
            }

            // Both invalid givens and unsolvable boards end here.
            if (!sudoku.TrySolve(ref board))
            {
                view.NoSolution();
                return;
            }

            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    // Only cells empty in the view are written, so givens and user entries keep
                    // their type.
                    if (!view.IsEmpty(r, c))
                    {
                        continue;
                    }

                    int val = board[r, c].Value;
                    view.SetValue(r, c, val);
                    view.SetType(r, c, InputType.SOLUTION);
                } 
            }
        }

        public void Reset()
        {
            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    view.SetEmpty(r, c);
                    view.SetType(r, c, InputType.USER);
                }
            }
        }
    }
}
