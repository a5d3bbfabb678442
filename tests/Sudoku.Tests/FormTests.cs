/*
 * Drives a SudokuForm the way a user would, through its buttons, cell text boxes and menu, and
 * reads the results back through the form's GetValue, GetType and IsEmpty. The helpers find
 * controls by walking the form's control tree, so the tests rely on button and menu texts and on
 * the order in which the cells' text boxes were added. Modal boxes are handled by a timer that
 * closes them while the test's click is blocked. Each test builds its own form in a using block,
 * so no state carries over between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Sudoku.Tests
{
    /// <summary>
    /// Each job as a user runs it: the form that Main starts, its buttons and its File menu. All
    /// form tests stay in this class so that xunit never runs two forms at once.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// Walks depth first and yields each control before its children, so text boxes come out in
        /// the order they were added to their containers.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in AllControls(child))
                {
                    yield return grandchild;
                }
            }
        }

        private static void Click(SudokuForm form, string text)
        {
            // Single throws if no button, or more than one, has this text, so a renamed or
            // duplicated button fails the test here.
            AllControls(form).OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        private static void ClickMenu(SudokuForm form, string text)
        {
            // Only the first top-level menu is searched, and the text must include the mnemonic
            // ampersand, as in "&Quit".
            form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();
        }

        /// <summary>
        /// The text box of a cell; the grid adds them row by row.
        /// </summary>
        private static TextBox Cell(SudokuForm form, int row, int column)
        {
            // For example, row 2 column 3 is element Size + 2. This holds only while the cells are
            // the only text boxes on the form.
            return AllControls(form).OfType<TextBox>().ElementAt((row - 1) * Board.Size + column - 1);
        }

        /// <summary>
        /// Yields 1-based (row, column) pairs in row-major order, matching the 1-based coordinates
        /// the form and Board take.
        /// </summary>
        private static IEnumerable<Tuple<int, int>> Cells()
        {
            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    yield return Tuple.Create(r, c);
                }
            }
        }

        /// <summary>
        /// Runs action, which opens a modal box; a timer notes the box's caption and closes it.
        /// </summary>
        private static string CloseBoxDuring(SudokuForm form, Action action)
        {
            // Stays null if no box appeared during the action.
            string caption = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Any open form other than the game form is taken to be the box.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                if (box != null)
                {
                    // Stopping first keeps later ticks from closing any other form after this box.
                    timer.Stop();
                    caption = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            // While the modal box is shown, its own message loop keeps running, so the Windows
            // Forms timer can tick and close it. Without the timer this call would never return.
            action();
            timer.Stop();
            return caption;
        }

        private static string Snapshot(SudokuForm form)
        {
            // Each cell becomes "value:type", so two snapshots are equal only if every value and
            // every input type match.
            return string.Join(",", Cells().Select(p => form.GetValue(p.Item1, p.Item2) + ":" + form.GetType(p.Item1, p.Item2)));
        }

        private static Board ReadBoard(SudokuForm form)
        {
            // Copies only the values, so the rule checks in Sudoku see the form's grid without the
            // input types.
            Board board = new Board();
            foreach (var p in Cells())
            {
                board[p.Item1, p.Item2].Value = form.GetValue(p.Item1, p.Item2);
            }
            return board;
        }

        private static void AssertAllEmptyAndEditable(SudokuForm form)
        {
            foreach (var p in Cells())
            {
                Assert.True(form.IsEmpty(p.Item1, p.Item2));
                Assert.Equal(InputType.USER, form.GetType(p.Item1, p.Item2));
                Assert.False(Cell(form, p.Item1, p.Item2).ReadOnly);
            }
        }

        [Fact]
        public void StartShowsAnEmptyEditableGrid()
        {
            using (SudokuForm form = new SudokuForm())
            {
                // One text box per cell confirms the index arithmetic in Cell.
                Assert.Equal(Board.Size * Board.Size, AllControls(form).OfType<TextBox>().Count());
                AssertAllEmptyAndEditable(form);
            }
        }

        [Fact]
        public void NewMakesAPuzzleWithOneSolution()
        {
            using (SudokuForm form = new SudokuForm())
            {
                // The second puzzle must not keep givens of the first.
                Click(form, "New");
                Click(form, "New");

                foreach (var p in Cells())
                {
                    // A filled cell after New is treated as a given: it must be INITIAL and
                    // read-only, and every empty cell must stay USER and editable.
                    bool given = !form.IsEmpty(p.Item1, p.Item2);
                    Assert.Equal(given ? InputType.INITIAL : InputType.USER, form.GetType(p.Item1, p.Item2));
                    Assert.Equal(given, Cell(form, p.Item1, p.Item2).ReadOnly);
                }

                Board board = ReadBoard(form);
                Sudoku sudoku = new Sudoku();
                // Besides being solvable, the puzzle must have exactly one solution.
                Assert.False(sudoku.HasMultipleSolutions(board));
                Assert.True(sudoku.TrySolve(ref board));
            }
        }

        [Fact]
        public void SolveFillsTheEmptyCellsAndKeepsTheUsersOwn()
        {
            using (SudokuForm form = new SudokuForm())
            {
                // Setting Text stands in for typing, so these two cells must come back as USER
                // rather than SOLUTION.
                Cell(form, 1, 1).Text = "5";
                Cell(form, 5, 7).Text = "3";

                Click(form, "Solve");

                Assert.Equal(5, form.GetValue(1, 1));
                Assert.Equal(3, form.GetValue(5, 7));
                foreach (var p in Cells())
                {
                    bool users = (p.Item1 == 1 && p.Item2 == 1) || (p.Item1 == 5 && p.Item2 == 7);
                    Assert.False(form.IsEmpty(p.Item1, p.Item2));
                    Assert.Equal(users ? InputType.USER : InputType.SOLUTION, form.GetType(p.Item1, p.Item2));
                }

                Assert.True(new Sudoku().IsValid(ReadBoard(form)));
            }
        }

        [Fact]
        public void SolveOnAClashSaysThereIsNoSolutionAndChangesNothing()
        {
            using (SudokuForm form = new SudokuForm())
            {
                // A full grid but for its last cell, typed with a slip: row 1 starts with its
                // second value twice. Only the check for clashing givens catches it, since every
                // constraint but the last cell's is already met.
                foreach (var p in Cells().Take(Board.Size * Board.Size - 1))
                {
                    int r = p.Item1 - 1;
                    // In row 1 the first column takes c = 1, the same as column 2, so with r = 0
                    // both cells get (0 + 0 + 1) % Size + 1 = 2. All other cells get the
                    // shifted-row pattern.
                    int c = p.Item2 == 1 && r == 0 ? 1 : p.Item2 - 1;
                    Cell(form, p.Item1, p.Item2).Text = ((r * Board.MiniSize + r / Board.MiniSize + c) % Board.Size + 1).ToString();
                }
                string before = Snapshot(form);

                // Solve must open a box, or CloseBoxDuring returns null and the caption check
                // fails.
                string caption = CloseBoxDuring(form, () => Click(form, "Solve"));

                Assert.Equal("Sudoku Solver", caption);
                Assert.Equal(before, Snapshot(form));
            }
        }

        [Fact]
        public void ResetAfterNewEmptiesEveryCell()
        {
            using (SudokuForm form = new SudokuForm())
            {
                Click(form, "New");
                Click(form, "Reset");

                AssertAllEmptyAndEditable(form);
            }
        }

        [Fact]
        public void AboutOpensTheAboutBox()
        {
            using (SudokuForm form = new SudokuForm())
            {
                // The box's own caption is compared, so this passes only if About opens a separate
                // form.
                Assert.Equal("About...", CloseBoxDuring(form, () => ClickMenu(form, "&About...")));
            }
        }

        [Fact]
        public void QuitClosesTheForm()
        {
            using (SudokuForm form = new SudokuForm())
            {
                ClickMenu(form, "&Quit");

                // Quit must close and dispose the form; only hiding it would fail this check.
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void TextThatIsNotANumberReadsAsEmpty()
        {
            using (SudokuForm form = new SudokuForm())
            {
                // A non-numeric entry is read as empty rather than causing an error.
                Cell(form, 2, 3).Text = "x";

                Assert.True(form.IsEmpty(2, 3));
            }
        }
    }
}
