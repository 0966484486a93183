/// <summary>
/// A matrix of doubles with a given number of rows and columns.
/// </summary>
internal sealed class Matrix2
{
    private readonly double[,] values;

    private Matrix2(int rows, int columns)
    {
        this.values = new double[rows, columns];
    }

    /// <summary>
    /// Builds the matrix from values stored column after column, as OpenGL returns them: with 4
    /// rows, values[5] is row 1 of column 1.
    /// </summary>
    public static Matrix2 FromColumnMajor(double[] values, int rows, int columns)
    {
        Matrix2 matrix = new Matrix2(rows, columns);
        for (int column = 0; column < columns; column++)
        {
            for (int row = 0; row < rows; row++)
            {
                matrix.values[row, column] = values[column * rows + row];
            }
        }
        return matrix;
    }
}
