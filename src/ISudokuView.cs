/*
 * Cell access by 1-based coordinates that the controller uses to read and fill the grid, plus a
 * report for a board with no solution.
 */
namespace Sudoku
{
    public interface ISudokuView
    {
        int GetValue(int row, int column);
        void SetValue(int row, int column, int val);

        void SetEmpty(int row, int column);
        bool IsEmpty(int row, int column);

        InputType GetType(int row, int column);
        void SetType(int row, int column, InputType type);

        void NoSolution();
    }

    public enum InputType
    {
        INITIAL, 
        USER, 
        SOLUTION
    }

}
