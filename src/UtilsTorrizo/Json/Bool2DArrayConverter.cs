/*
 * Converts a rectangular bool[,] to and from JSON as an array of row arrays, because
 * System.Text.Json has no built-in form for multidimensional arrays.
 */
using System;
using System.Text.Json.Serialization;
using System.Text.Json;


namespace UtilsTorrizo.Json
{
    public class Bool2DArrayConverter : JsonConverter<bool[,]>
    {
        public override bool[,] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Read JSON as jagged array, then convert to bool[,]
            var jagged = JsonSerializer.Deserialize<bool[][]>(ref reader, options);
            if (jagged == null) return null;

            int rows = jagged.Length;
            // The column count comes from the first row. Longer rows lose their extra entries, and
            // a shorter row throws IndexOutOfRangeException. A 3×0 array round-trips as
            // [[],[],[]].
            int cols = rows > 0 ? jagged[0].Length : 0;
            var result = new bool[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = jagged[i][j];

            return result;
        }

        public override void Write(Utf8JsonWriter writer, bool[,] value, JsonSerializerOptions options)
        {
            int rows = value.GetLength(0);
            int cols = value.GetLength(1);

            // For example, a 2×2 array is written as [[true,false],[false,true]].
            writer.WriteStartArray();
            for (int i = 0; i < rows; i++)
            {
                writer.WriteStartArray();
                for (int j = 0; j < cols; j++)
                    writer.WriteBooleanValue(value[i, j]);
                writer.WriteEndArray();
            }
            writer.WriteEndArray();
        }
    }
}
