/*
 * Maps placeholder tokens such as "$YHM" to values held in StaticAttrible. Containing tells
 * whether a text is one of the known tokens, and GetConstValue swaps a token for its value. Both
 * methods trim and upper-case the input before comparing, and all tokens are upper case, so " $yhm
 * " matches "$YHM". GetConstValue hands back any blank or unknown input as it was given.
 */
using System;
using System.Collections;

namespace SystemVariable
{
    /// <summary>
    /// 用于替换系统变量的常量表.
    /// </summary>
    class Const_MRZ
    {
        /// <summary>
        /// "$YHM" and "$USERNAME" are aliases: GetConstValue resolves both to StaticAttrible.YHM.
        /// </summary>
        public static readonly string YHM_Const = "$YHM";
        public static readonly string USERNAME_Const = "$USERNAME";
        /// <summary>
        /// "$YHMM" and "$USERPASS" are aliases: GetConstValue resolves both to StaticAttrible.YHMM.
        /// </summary>
        public static readonly string YHMM_Const = "$YHMM";
        public static readonly string USERPASS_Const = "$USERPASS";
        public static readonly string YHMQC_Const = "$YHMQC";
        public static readonly string YHZBT_Const = "$YHZBT";
        public static readonly string YHZMC_Const = "$YHZMC";
        public static readonly string XTSJ_Const = "$XTSJ";
        /// <summary>
        /// 判断此系统变量是否包含与此表中.
        /// </summary>
        public static bool Containing(string AttribleStr) 
        {
            // Null, empty or whitespace-only input is never a token, so it gives false.
            if (AttribleStr != null && AttribleStr.Trim() != "") 
            {
                // The list is rebuilt on each call; a token added above has to be added here too,
                // or Containing will not report it.
                ArrayList vArray = new ArrayList();
                vArray.Add(Const_MRZ.YHM_Const);
                vArray.Add(Const_MRZ.USERNAME_Const);
                vArray.Add(Const_MRZ.YHMM_Const);
                vArray.Add(Const_MRZ.USERPASS_Const);
                vArray.Add(Const_MRZ.YHZBT_Const);
                vArray.Add(Const_MRZ.YHMQC_Const);
                vArray.Add(Const_MRZ.YHZMC_Const);
                vArray.Add(Const_MRZ.XTSJ_Const);
                // ArrayList.Contains compares strings by value, so the trimmed, upper-cased input
                // must equal one of the eight tokens exactly.
                if (vArray.Contains(AttribleStr.Trim().ToUpper())) { return true; }
                return false;
            }
            return false;
        }
        /// <summary>
        /// 获取系统登陆常量
        /// </summary>
        public static string GetConstValue(string AttribleStr) 
        {
            if (AttribleStr != null && AttribleStr.Trim() != "") 
            {
                // The normalised form is only used for matching and is never returned.
                string pStr = AttribleStr.Trim().ToUpper();
                if (pStr == Const_MRZ.YHM_Const || pStr == Const_MRZ.USERNAME_Const)
                {
                    return StaticAttrible.YHM;
                }
                else if (pStr == Const_MRZ.YHMM_Const || pStr == Const_MRZ.USERPASS_Const)
                {
                    return StaticAttrible.YHMM;
                }
                else if (pStr == Const_MRZ.YHMQC_Const)
                {
                    return StaticAttrible.YHMQC;
                }
                else if (pStr == Const_MRZ.YHZMC_Const)
                {
                    return StaticAttrible.YHZMC;
                }
                else if (pStr == Const_MRZ.YHZBT_Const)
                {
                    return StaticAttrible.YHZBT;
                }
                else if (pStr == Const_MRZ.XTSJ_Const)
                {
                    return StaticAttrible.XTSJ;
                }
                else
                {
                    // An unknown text is returned as given, untrimmed, so " $abc " comes back with
                    // its spaces.
                    return AttribleStr;
                }
            } 
            // Null comes back as null, and whitespace-only text comes back unchanged.
            return AttribleStr;
        }
    }
}
