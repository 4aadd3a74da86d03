/*
 * Reads and writes key values in an INI file beside the executable through the Win32 profile APIs,
 * and cuts substrings by euc-kr byte positions. In that byte count a Korean character is two bytes
 * and an ASCII character is one. The byte cut never splits a two-byte character: a start inside
 * one moves past it, and a trailing half is dropped.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices; // for DllImport 파일읽기, 쓰기

namespace ResultView
{
    class PubFunc
    {
        /// <summary>
        /// Fixed once, when the class is first used, to ResultView.ini in the application's startup
        /// folder; both INI methods use it.
        /// </summary>
        private static String IniFile = Application.StartupPath + "\\ResultView.ini";

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(String section, //읽기
        String key, String def, StringBuilder retVal, int size, String filePath);
        
        [DllImport("kernel32")]
        public static extern int WritePrivateProfileString(String section, //쓰기
        String key, String value, String filePath);

        public static string Getinivalue(string section, String key)
        {
            // INI 읽기
            StringBuilder temp = new StringBuilder(350);
            // A missing section or key yields the empty default. A value longer than the
            // 350-character buffer comes back cut short.
            GetPrivateProfileString(section, key, "", temp, 350, IniFile);
            return temp.ToString();
            
        }

        /// <summary>
        /// Creates the section or key in the same file if it does not yet exist.
        /// </summary>
        public static void Setinivalue(string section, String key, String value)
        {
            //INI 쓰기
            WritePrivateProfileString(section, key, value, IniFile);

        }
        /// <summary>
        /// 현재 위치를 기준으로, 지정한 문자개수를 잘라냅니다.
        /// </summary>
        /// <param name="str">대상 문자열</param>
        /// <param name="nStart">잘라내기 시작할 위치</param>
        /// <param name="nLen">잘라낼 문자 개수(2byte 문자의 경우 1개 문자를 2byte로 취급합니다.)</param>
        /// <returns></returns>
        public static string SubStringB(string str, int nStart, int nLen)
        {
            // Any exception falls through to the final return, so the caller gets an empty string
            // rather than an error.
            try
            {
                if (str != null && str != string.Empty)
                {
                    // 한글인 경우 2byte로 계산하기 때문에 2byte문자 처리가 가능하도록 euc-kr로 설정합니다.
                    Encoding enc = Encoding.GetEncoding("euc-kr");
                    // Start and length are counted in these bytes, not in characters.
                    byte[] bytes = enc.GetBytes(str);
                    int nTotalByteLen = bytes.Length;

                    // 시작위치와 길이값이 바이트길이를 넘지 않도록 보정합니다.
                    if (nStart < 0)
                    {
                        nStart = 0;
                    }
                    else if (nStart > nTotalByteLen)
                    {
                        nStart = nTotalByteLen;
                    }

                    if (nLen < 0)
                    {
                        nLen = 0;
                    }
                    else if (nLen > (nTotalByteLen - nStart))
                    {
                        nLen = (nTotalByteLen - nStart);
                    }

                    // A start clamped to the total byte length leaves nothing to return.
                    if (nStart < nTotalByteLen)
                    {
                        int startIndex = 0;
                        int strLength = 0;

                        // 시작 위치를 찾아냅니다.
                        if (nStart >=1)
                        {
                            // Walks whole characters, taking two bytes for any lead byte at or
                            // above 128. For "가나a" with start 1, the walk stops at 2, just past 가.
                            do
                            {
                                if (bytes[startIndex] >= 128)
                                {
                                    startIndex++;
                                }
                                startIndex++;

                            } while (startIndex < nStart);

                            // 2byte 문자열을 잘라낼 수 있는지 체크합니다.
                            if (startIndex > nStart)
                            {
                                // The start moved one byte forward, so one byte less is taken.
                                // With start 1 and length 3 in "가나a", the length becomes 2 and the
                                // result is "나".
                                nLen--;
                            }
                        }

                        // 길이를 구합니다.
                        int chkPoint = 0;
                        // Steps by whole characters; it may overshoot nLen by one when the last
                        // character is two bytes.
                        for (; chkPoint < nLen; chkPoint++)
                        {
                            if (bytes[startIndex + chkPoint] >= 128)
                            {
                                chkPoint++;
                            }
                        }

                        // 2byte 문자열을 잘라낼 수 있는지 체크합니다.
                        if (chkPoint > nLen)
                        {
                            // Drops a two-byte character that would be split. For "a가" with length
                            // 2, chkPoint reaches 3, so only "a" is kept.
                            strLength = chkPoint - 2;
                        }
                        else
                        {
                            strLength = chkPoint;
                        }

                        // A zero length, or a single half character, returns an empty string.
                        if (strLength >= 1)
                        {
                            // 잘라낸 문자열을 euc-kr 형식의 문자열로 변환합니다.
                            return enc.GetString(bytes, startIndex, strLength);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return string.Empty;
        }
    }
}
