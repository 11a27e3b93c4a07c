/*
 * Input checks for text fields: conversion of narrow characters to wide ones, URL tests, digit
 * tests on strings, characters and keys, a numeric lower-bound test, and a single-character gender
 * test. Most of them catch exceptions and return false, but IsSex does not.
 */
using System;

namespace evreRelClassBase
{
   public class TextHelper
    {
       /// <summary>
       /// 将半角字符串转换为全角字符串
       /// </summary>
       /// <param name="input">半角字符串</param>
       /// <returns>转换后的全角字符串</returns>
       public static string ToSBC(string input)
       {
           // Characters at or above 127 are kept as they are.
           char[] c = input.ToCharArray();
           for (int i = 0; i < c.Length; i++)
           {
               // Space (code 32) gets its own target code before the general shift of 65248 is
               // applied.
               if (c[i] == 32)
               {
                   c[i] = (char)12288;
                   continue;
               }
               if (c[i] < 127)
                   c[i] = (char)(c[i] + 65248);
           }
           return new string(c);
       }

       /// <summary>
       /// 判断字符串是否符合url格式
       /// </summary>
       /// <param name="strTest">需要判断的字符串</param>
       /// <remarks>
       /// return true：符合
       /// return false: 不符合
       /// </remarks>
       public static bool IsURL(string strTest)
       {
           System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[a-zA-Z]+://[^\s]*");
           return regex.IsMatch(strTest);
       }

       /// <summary>
       /// 判断字符是否为数字类型（包括退格）
       /// </summary>
       /// <param name="chrTest">需要判断的字符</param>
       /// <remarks>
       /// return true：为数字类型或者为退格
       /// return false: 不为数字类型或者退格
       /// </remarks>
       public static bool IsNumeric(char chrTest)
       {
           // Backspace (code 8) passes so that key filtering still allows deleting.
           if (chrTest.Equals((char)8))
               return true;
           try
           {
               System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]+$");
               // Matches ASCII digits 0-9 only.
               return regex.IsMatch(chrTest.ToString());
           }
           catch
           {
               return false;
           }
       }

       /// <summary>
       /// 判断字符串是否为数字类型
       /// </summary>
       /// <param name="strTest">需要判断的字符串</param>
       /// <remarks>
       /// return true：为数字类型
       /// return false: 不为数字类型
       /// </remarks>
       public static bool IsNumeric(string strTest)
       {
           try
           {
               //匹配非负整数（正整数 + 0）
               System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^\d*$");
               // An empty string matches, and \d also accepts digits from other scripts; a null
               // input throws inside the try and gives false.
               return regex.IsMatch(strTest); 
           }
           catch 
           {
               return false;
           }
       }

       /// <summary>
       /// 判断按键是否为数字键
       /// </summary>
       /// <param name="key">需要判断的按键</param>
       /// <remarks>
       /// return true：为数字键
       /// return false: 不为数字键
       /// </remarks>
       public static bool IsNumeric(System.Windows.Input.Key key)
       {
           try
           {
               // Reads the live keyboard state, so Shift is judged at call time. Top-row digits
               // count only without Shift, since Shift turns them into symbols; number-pad digits
               // always count.
               bool bln = (System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) != 0;

               return ((key>= System.Windows.Input.Key.D0) && (key<= System.Windows.Input.Key.D9) && !bln) || ((key>= System.Windows.Input.Key.NumPad0) && (key<= System.Windows.Input.Key.NumPad9));

           }
           catch 
           {
               return false;
           }
       }

       /// <summary>
       /// 判断字符串是否为数字类型并且大于某个数值的值
       /// </summary>
       /// <param name="strTest">需要判断的字符串</param>
       /// <param name="intValue">判断的条件</param>
       /// <remarks>
       /// return true：为数字类型并且大于某个数值的值
       /// return false: 不为数字类型或者不大于某个数值的值
       /// </remarks>
       public static bool IsNumeric(string strTest, int intValue,bool blnEmpty=false)
       {
           try
           {
               if (blnEmpty && string.IsNullOrEmpty(strTest))
               {
                   return true;
               }
               // Example: ("5", 3) is true and ("3", 3) is false. Empty, non-integer or
               // overflowing text throws and gives false, while Convert.ToInt32 turns null into 0
               // when blnEmpty is false.
               return Convert.ToInt32(strTest) > intValue;
           }
           catch
           {
               return false;
           }
       }

       /// <summary>
       /// 验证性别
       /// </summary>
       public static bool IsSex(string strTest, bool blnEmpty = true)
       {
           // Empty or null text passes by default.
           if  (blnEmpty && string.IsNullOrEmpty(strTest))
           {
               return true;
           }
           else
           {
               // Matches exactly one character, 男 or 女. A null input with blnEmpty false throws
               // from IsMatch, because nothing here catches it.
               System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[男女]$");
               return regex.IsMatch(strTest);
           }
       }
    }
}
