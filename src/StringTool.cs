using System.Linq;
using System.Text;
using UnityEngine;

public class StringTool
{
    public static int ExcelStringColumnToInt(string column)
    {
        char[] stringChar = column.ToArray();
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
        byte[] byteArray = asciiEncoding.GetBytes(stringChar);
        int result = 0;
        for (int i = 0; i < byteArray.Length; i++)
        {
            // Base 26 with 'A' as 1, less one at the end. "A" gives 0, "B" 1, "AB" 27, "BA" 52.
            result = result * 26 + byteArray[i] - 64;
        }

        return result - 1;
    }
}
