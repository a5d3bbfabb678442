/*
 * Windows Forms window that implements ISudokuView with one single-character text box per cell,
 * laid out in zone blocks, plus a menu and New, Solve and Reset buttons. Clicks go to the
 * SudokuController, which calls back into the view methods. The types array holds each cell's
 * InputType beside its box. Cell text is written and read in decimal, hexadecimal or letter form
 * depending on MiniSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sudoku
{
    public class SudokuForm : Form, ISudokuView
    {
        private System.ComponentModel.IContainer components = null;
        private SudokuController controller;

        /// <summary>
        /// 0-based; GetTextBox and the type methods shift 1-based cells by one.
        /// </summary>
        private TextBox[,] textBoxes;
        private InputType[,] types;

        /// <summary>
        /// The arrays and controller must exist before InitializeComponent, which fills textBoxes
        /// and ends with controller.Reset, which writes to both arrays.
        /// </summary>
        public SudokuForm()
        {
            textBoxes = new TextBox[Board.Size, Board.Size];
            types = new InputType[Board.Size, Board.Size];

            controller = new SudokuController(this);
            InitializeComponent();

            Show();
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Visual styles and the text rendering default must be set before the first window is
            // created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SudokuForm());
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            // menu

            MenuItem file = new MenuItem("&File");
            file.MenuItems.Add("&About...", new EventHandler(About_Click));
            file.MenuItems.Add("-");
            file.MenuItems.Add("&Quit", new EventHandler(Quit_Click));

            Menu = new MainMenu();
            Menu.MenuItems.Add(file);

            // board grid

            int fontSize = 24;

            int cellMargin = 5;
            int cellPadding = 1;

            int blockMargin = 10;
            int blockPadding = 2;

            TableLayoutPanel grid = new TableLayoutPanel();
            grid.SuspendLayout();
            grid.AutoSize = true;
            grid.BackColor = Color.FromArgb(174, 174, 174);
            grid.Margin = new Padding(0);
            grid.TabIndex = 1;
            grid.ColumnCount = Board.Size;
            grid.RowCount = Board.Size;

            for (int i = 1; i <= Board.Size; i++)
            {
                grid.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                grid.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }

            for (int r = 1; r <= Board.Size; r++)
            {
                for (int c = 1; c <= Board.Size; c++)
                {
                    Color backColor = Color.FromArgb(214, 214, 234);

                    TextBox textBox = new TextBox();
                    textBox.BackColor = backColor;
                    textBox.BorderStyle = BorderStyle.None;
                    textBox.Font = new Font("Microsoft Sans Serif", fontSize);
                    textBox.MaxLength = 1;
                    textBox.Width = textBox.Height;

                    int centerMargin = cellMargin + (textBox.Width - textBox.Height) / 2;
                    textBox.Margin = new Padding(cellMargin, centerMargin, cellMargin, centerMargin);
                    textBox.Location = new Point(cellMargin, centerMargin);
                    textBox.TextAlign = HorizontalAlignment.Center;
                    textBoxes[r - 1, c - 1] = textBox;

                    Panel panel = new Panel();
                    panel.SuspendLayout();
                    panel.AutoSize = true;
                    panel.BackColor = backColor;
                    panel.BorderStyle = BorderStyle.None;
                    panel.Controls.Add(textBox);

                    int top = cellPadding;
                    if (r == 1)
                    {
                        top = blockMargin;
                    }
                    else if ((r - 1) % Board.MiniSize == 0)
                    {
                        top = blockPadding;
                    }

                    int bottom = cellPadding;
                    if (r == Board.Size)
                    {
                        bottom = blockMargin;
                    }
                    else if (r % Board.MiniSize == 0)
                    {
                        bottom = blockPadding;
                    }

                    int left = cellPadding;
                    if (c == 1)
                    {
                        left = blockMargin;
                    }
                    else if ((c - 1) % Board.MiniSize == 0)
                    {
                        left = blockPadding;
                    }

                    int right = cellPadding;
                    if (c == Board.Size)
                    {
                        right = blockMargin;
                    }
                    else if (c % Board.MiniSize == 0)
                    {
                        right = blockPadding;
                    }

                    panel.Margin = new Padding(left, top, right, bottom);
                    panel.Padding = new Padding(0);
                    grid.Controls.Add(panel, c - 1, r - 1);

                    panel.ResumeLayout(false);
                }
            }

            grid.ResumeLayout(false);

            // buttons

            Button newButton = new Button();
            newButton.Anchor = AnchorStyles.None;
            newButton.Text = "New";
            newButton.UseVisualStyleBackColor = true;
            newButton.Click += new EventHandler(this.newButton_Click);

            Button solveButton = new Button();
            solveButton.Anchor = AnchorStyles.None;
            solveButton.Text = "Solve";
            solveButton.UseVisualStyleBackColor = true;
            solveButton.Click += new EventHandler(this.solveButton_Click);

            Button resetButton = new Button();
            resetButton.Anchor = AnchorStyles.None;
            resetButton.Text = "Reset";
            resetButton.UseVisualStyleBackColor = true;
            resetButton.Click += new EventHandler(this.resetButton_Click);

            // buttons grid

            TableLayoutPanel buttons_grid = new TableLayoutPanel();
            buttons_grid.SuspendLayout();
            buttons_grid.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            buttons_grid.Margin = new Padding(0);
            buttons_grid.RowCount = 1;
            buttons_grid.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            buttons_grid.TabIndex = 0;

            int buttonsCount = 3;
            buttons_grid.ColumnCount = buttonsCount;
            for (int i = 0; i < buttonsCount; i++)
            {
                buttons_grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / buttonsCount));
            }

            buttons_grid.Controls.Add(newButton, 0, 0);
            buttons_grid.Controls.Add(solveButton, 1, 0);
            buttons_grid.Controls.Add(resetButton, 2, 0);

            buttons_grid.ResumeLayout(false);

            // createGameView grid

            TableLayoutPanel createGameView = new TableLayoutPanel();
            createGameView.SuspendLayout();
            createGameView.AutoSize = true;
            createGameView.ColumnCount = 1;
            createGameView.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            createGameView.Margin = new Padding(0);
            createGameView.RowCount = 2;
            createGameView.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            createGameView.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            createGameView.Controls.Add(grid, 0, 0);
            createGameView.Controls.Add(buttons_grid, 0, 1);
            createGameView.ResumeLayout(false);

            // form

            SuspendLayout();

            AutoSize = true;
            Controls.Add(createGameView);
            Text = "Sudoku Solver";

            ResumeLayout(false);
            PerformLayout();

            SizeGripStyle = SizeGripStyle.Hide;

            MinimumSize = this.Size;
            MaximumSize = this.Size;

            controller.Reset();
        }

        #endregion

        private TextBox GetTextBox(int row, int column)
        {
            return textBoxes[row - 1, column - 1];
        }

        /// <summary>
        /// Blank or non-numeric text reads as 0, the empty value. The text is read in the form
        /// that SetValue writes for the board's MiniSize.
        /// </summary>
        public int GetValue(int row, int column)
        {
            TextBox textBox = GetTextBox(row, column);
            int val;
            bool isInt;
            if (Board.MiniSize == 4)
            {
                // Hex digits show one below their value, so "0" is 1 and "F" is 16. On a failed
                // parse isInt is false, so the increment is ignored.
                isInt = Int32.TryParse(textBox.Text, System.Globalization.NumberStyles.AllowHexSpecifier, null, out val);
                val++;
            }
            else if (Board.MiniSize == 5)
            {
                // Letters count from A as 1, so "Y" is 25; anything but one character in range
                // reads as empty.
                val = textBox.Text.Length == 1 ? textBox.Text[0] - 'A' + 1 : 0;
                isInt = val >= 1 && val <= Board.Size;
            }
            else
            {
                // "0" parses to 0, the empty value, the same as blank.
                isInt = Int32.TryParse(textBox.Text, out val);
            }
            return (!isInt) ? Square.Empty : val;
        }

        /// <summary>
        /// Inverse of GetValue: 7 becomes "7" at MiniSize 3, 16 becomes "F" at MiniSize 4, and 25
        /// becomes "Y" at MiniSize 5.
        /// </summary>
        public void SetValue(int row, int column, int val)
        {
            TextBox textBox = GetTextBox(row, column);
            if (Board.MiniSize == 3)
            {
                textBox.Text = val.ToString();
            }
            else if (Board.MiniSize == 4)
            {
                textBox.Text = (val - 1).ToString("X");
            }
            else if (Board.MiniSize == 5)
            {
                textBox.Text = ((Char)('A' + (val - 1))).ToString();
            }
        }

        public void SetEmpty(int row, int column)
        {
            TextBox textBox = GetTextBox(row, column);
            textBox.Clear();
        }

        public bool IsEmpty(int row, int column)
        {
            // Goes through GetValue, so unparsable text also counts as empty.
            return GetValue(row, column) == Square.Empty;
        }

        public InputType GetType(int row, int column)
        {
            return types[row - 1, column - 1];
        }

        public void SetType(int row, int column, InputType type)
        {
            // The type is recorded and the box restyled together: given cells are black and
            // read-only, solved cells red and read-only, and user cells blue and editable.
            types[row - 1, column - 1] = type;

            TextBox textBox = GetTextBox(row, column);
            if (type == InputType.INITIAL)
            {
                textBox.ReadOnly = true;
                textBox.ForeColor = Color.Black;
            }
            else if (type == InputType.SOLUTION)
            {
                textBox.ReadOnly = true;
                textBox.ForeColor = Color.Red;
            }
            else if (type == InputType.USER)
            {
                textBox.ReadOnly = false;
                textBox.ForeColor = Color.Blue;
            }
        }

        public void NoSolution()
        {
            string message = "This board has no solution.";
            string caption = "Sudoku Solver";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Asterisk;
            // Modal, owned by this form.
            MessageBox.Show(this, message, caption, buttons, icon);
        }

        private void newButton_Click(object sender, System.EventArgs e)
        {
            controller.CreateSudoku();
        }

        private void solveButton_Click(object sender, System.EventArgs e)
        {
            controller.Solve();
        }

        private void resetButton_Click(object sender, System.EventArgs e)
        {
            controller.Reset();
        }

        private void About_Click(object sender, System.EventArgs e)
        {
            string message = "Sudoku Solver by Alex Martin";
            string caption = "About...";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Asterisk;
            MessageBox.Show(this, message, caption, buttons, icon);
        }

        private void Quit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Held components are released only when disposing is true, then the base class frees
            // the form itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }

}
