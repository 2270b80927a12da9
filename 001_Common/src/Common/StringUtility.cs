/*
 * Static helpers for splitting and joining strings, padding text to a fixed width, building random
 * alphanumeric strings and counting one character. Split and both Join overloads return null
 * instead of throwing when a required argument is null, and Join also does so for an empty array.
 * Both random-string methods share one cryptographic generator held in a static field and draw
 * every character index through NextIndex, which removes modulo bias. StringFormat needs an
 * instance, while every other public member is static.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Common.Utilitys
{
    /**
    * 文字列操作ユーティリティクラス
    */
    public class StringUtility
    {
        private static readonly RandomNumberGenerator rand = RandomNumberGenerator.Create();

        /**
         * Split
         * @param src 元文字列
         * @param sep セパレータ
         * @param def デフォルト置き換え文字列
         * @return 分割したものを格納した配列
         */
        public static String[] Split(String src, String sep, String def)
        {
            if (src == null)
            {
                return null;
            }
            if (sep == null)
            {
                return null;
            }

            List<String> list;
            int index;

            string str = src;
            list = new List<string>();

            // Each pass takes the text before the next separator, then cuts that text and the
            // separator off the front of str; for example, "a,,b" with sep "," and def "-" yields
            // "a", "-", "b".
            do
            {
                index = str.IndexOf(sep);
                // With no separator left, or an empty sep, the remaining text becomes the last
                // item, so "a," ends with an empty string and an empty sep returns src as the only
                // item.
                if (-1 == index || sep.Length == 0)
                {
                    list.Add(str);
                    break;
                }
                else if (index != 0)
                {
                    list.Add(str.Substring(0, index));
                }
                else
                {
                    // A separator at the front of str means an empty field, which is stored as def
                    // (possibly null) instead of "".
                    list.Add(def);
                }
                str = str.Substring(index + sep.Length);
            } while (-1 != index);

            return list.ToArray();
        }

        /**
         * 文字列結合処理
         * @param aArray int配列
         * @param sep 区切り文字
         * @return 結合した文字列
         */
        public static String Join(int[] aArray, String sep)
        {
            StringBuilder buf = new StringBuilder();
            // A null or empty array, or a null separator, gives null, never an empty string.
            if (aArray == null)
            {
                return null;
            }
            if (aArray.Length == 0)
            {
                return null;
            }
            if (sep == null)
            {
                return null;
            }

            for (int i = 0; i < aArray.Length; i++)
            {
                // The buffer is empty only before the first value, since an int always prints at
                // least one digit; {1,2,3} with "," gives "1,2,3".
                if (buf.Length != 0)
                {
                    buf.Append(sep);
                }
                buf.Append(aArray[i].ToString());
            }

            return buf.ToString();
        }

        /**
         * 文字列結合処理
         * @param aArray String配列
         * @param sep 区切り文字
         * @return 結合した文字列
         */
        public static String Join(String[] aArray, String sep)
        {
            StringBuilder buf = new StringBuilder();
            if (aArray == null)
            {
                return null;
            }
            if (aArray.Length == 0)
            {
                return null;
            }
            if (sep == null)
            {
                return null;
            }

            for (int i = 0; i < aArray.Length; i++)
            {
                // This overload tests the index, so empty elements still get separators:
                // {"a","","b"} with "," gives "a,,b".
                if (i != 0)
                {
                    buf.Append(sep);
                }
                buf.Append(aArray[i]);
            }

            return buf.ToString();
        }

        /**
         * StringFormat
         * @param src 元文字列
         * @param size 固定
         * @param adjust 寄せ方向
         * @return 寄せ方向にsize以上まわした文字列
         */
        public String StringFormat(String src, int size, String adjust)
        {
            StringBuilder buff = new StringBuilder(size + 16);
            // src must not be null. Any adjust other than "center" or "left", including null,
            // right-aligns. If src already has size or more characters, no padding is added and
            // src is returned unchanged.
            if ("center".Equals(adjust))
            {
                // jdx spaces go on the right and the rest on the left, so an odd gap puts the
                // extra space on the left: size 8 with "abc" gives 3 left and 2 right.
                int jdx = (size - src.Length) / 2;
                for (int idx = (size - src.Length - jdx); idx > 0; --idx)
                {
                    buff.Append(" ");
                }
                buff.Append(src);
                for (int kdx = jdx; kdx > 0; --kdx)
                {
                    buff.Append(" ");
                }
            }
            else if ("left".Equals(adjust))
            {
                buff.Append(src);
                for (int idx = (size - src.Length); idx > 0; --idx)
                {
                    buff.Append(" ");
                }
            }
            else
            {
                //right
                for (int idx = (size - src.Length); idx > 0; --idx)
                {
                    buff.Append(" ");
                }
                buff.Append(src);
            }

            return buff.ToString();
        }

        /**
         * GetRandomString
         * 指定した文字列数のランダムな文字列を返す
         * @param size 文字列のサイズを入力してください
         * @return ランダムな文字列
         */
        public static String GetRandomString(int size)
        {
            // 62 symbols (digits, lowercase and uppercase letters); each position picks one with
            // equal probability.
            char[] chars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
            //指定したサイズの文字列を生成
            if (size < 1) {
                // A zero or negative size gives an empty string rather than an exception.
                return "";
            }

            char[] result = new char[size];
            for (int i = 0; i < size; i++) {
                result[i] = chars[NextIndex(chars.Length)];
            }

            return new String(result);
        }

        /**
         * GetSimpleRandomString
         * 指定した文字列数のランダムな文字列(英小文字＋数字のみ)を返す
         * @param size 文字列のサイズを入力してください
         * @return ランダムな文字列
         */
        public static String GetSimpleRandomString(int size)
        {
            // 36 symbols, digits and lowercase letters only, with the same size rule as
            // GetRandomString.
            char[] chars = "0123456789abcdefghijklmnopqrstuvwxyz".ToCharArray();
            //指定したサイズの文字列を生成
            if (size < 1)
            {
                return "";
            }

            char[] result = new char[size];
            for (int i = 0; i < size; i++) {
                result[i] = chars[NextIndex(chars.Length)];
            }

            return new String(result);
        }

        /**
         * 0以上max未満の乱数を返す
         * @param max 上限(含まない)
         * @return 乱数
         */
        private static int NextIndex(int max)
        {
            byte[] bytes = new byte[4];
            // limit is the largest multiple of max not above uint.MaxValue, and max must be at
            // least 1. For max 62, the remainder is 3, so limit is 4294967292 and only 4 of the
            // 2^32 values are redrawn.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
            uint value;
            do
            {
                // Values at or above limit are redrawn so that value % max is uniform over
                // 0..max-1.
                rand.GetBytes(bytes);
                value = BitConverter.ToUInt32(bytes, 0);
            } while (value >= limit);

            return (int)(value % (uint)max);
        }

        /**
         * 指定した文字の個数をカウントする
         * @param src カウント対象文字列
         * @param ch カウントしたい文字
         * @return 文字の数
         */
        public static int CountChar(String src, char ch)
        {
            // The comparison is an exact char match, so case matters and src must not be null;
            // "a-b-c" with '-' returns 2.
            char[] data = src.ToCharArray();
            int count = 0;

            for (int i = 0; i < data.Length; i++)
            {
                if (ch == data[i])
                {
                    count = count + 1;
                }
            }

            return count;
        }
    }
}
