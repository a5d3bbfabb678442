/*
 * Checks the Sudoku rule methods directly on Boards built cell by cell. The tests cover IsValid's
 * row, column and zone checks, TrySolve on valid grids that still have no solution, and
 * HasMultipleSolutions on a nearly empty grid.
 */
using Xunit;

namespace Sudoku.Tests
{
    /// <summary>
    /// The rules that New and Solve rest on, through Sudoku and Board.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Reads the arguments as (row, column, value) triples; for example, With(3, 1, 5, 3, 9, 5)
        /// puts 5 at (3, 1) and at (3, 9).
        /// </summary>
        private static Board With(params int[] rowColumnValue)
        {
            Board board = new Board();
            for (int i = 0; i < rowColumnValue.Length; i += 3)
            {
                board[rowColumnValue[i], rowColumnValue[i + 1]].Value = rowColumnValue[i + 2];
            }
            return board;
        }

        [Fact]
        public void IsValidCatchesAClashInARowAColumnAndAZone()
        {
            Sudoku sudoku = new Sudoku();

            // The three 5s share no row, column or zone. Each following board shares just one of
            // these, and the last pair shares neither row nor column, so only the zone check can
            // reject it.
            Assert.True(sudoku.IsValid(With(1, 1, 5, 2, 4, 5, 9, 9, 5)));
            Assert.False(sudoku.IsValid(With(3, 1, 5, 3, 9, 5)));
            Assert.False(sudoku.IsValid(With(1, 6, 5, 9, 6, 5)));
            Assert.False(sudoku.IsValid(With(4, 4, 5, 6, 6, 5)));
        }

        [Fact]
        public void TrySolveWithoutASolutionReturnsFalseAndLeavesTheBoard()
        {
            // Row 1 holds 1 to 8, which leaves only 9 for cell (1, 9). But (2, 9) already holds 9
            // in that column, so the board passes IsValid yet has no solution.
            Board board = With(1, 1, 1, 1, 2, 2, 1, 3, 3, 1, 4, 4, 1, 5, 5, 1, 6, 6, 1, 7, 7, 1, 8, 8, 2, 9, 9);
            Sudoku sudoku = new Sudoku();
            Assert.True(sudoku.IsValid(board));
            Board before = new Board(board);

            Assert.False(sudoku.TrySolve(ref board));

            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    // Every value must still match the copy made before the failed TrySolve.
                    Assert.Equal(before[r, c].Value, board[r, c].Value);
                }
            }

            // A grid full but for two cells, (1, 4) and (6, 5), that no value fits.
            string[] rows = { "589042716", "462571893", "137869542", "823917654", "946358271",
                              "715206389", "394725168", "678193425", "251684937" };
            Board blocked = new Board();
            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    // Subtracting '0' turns each digit character into its number, so the two '0'
                    // characters put 0 in the two open cells.
                    blocked[r, c].Value = rows[r - 1][c - 1] - '0';
                }
            }
            Assert.True(sudoku.IsValid(blocked));
            Assert.False(sudoku.TrySolve(ref blocked));
        }

        [Fact]
        public void HasMultipleSolutionsForFewGivens()
        {
            // Two givens fix far too little of the grid for a single solution.
            Assert.True(new Sudoku().HasMultipleSolutions(With(1, 1, 1, 5, 5, 2)));
        }
    }
}
