using System.Linq;
using System.Text;
using UnityEngine;

public class StringTool
{
    public static int ExcelStringColumnToInt(string column)
    {
        char[] stringChar = column.ToArray();
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
        byte[] byteArray = new byte[] {};
        byteArray = asciiEncoding.GetBytes(stringChar);
        int result = 0;
        for (int i = 0; i < byteArray.Length; i++)
        {
            // Each letter adds its offset from 'A' plus 26 times its distance from the end. "A"
            // gives 0, "B" 1, "AB" 27.
            result += byteArray[i] - 65 + (byteArray.Length - 1 - i) * 26;
        }

        return result;
    }
}
