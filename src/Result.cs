/*
 * Groups plain record types, each a struct made only of public auto-properties with no logic,
 * nested inside an otherwise empty class so callers name them as Result.CorrectResult and so on.
 * Most properties are strings, even ones holding codes, times, flags or scores, so any parsing or
 * comparison is left to the reading code. Only a few hold int, float, double, lists or a Word
 * range. Because these are structs, assigning or passing one copies its fields, but copied List or
 * Range fields still point at the same objects.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using System.ServiceModel;
using System.Security.Policy;

using System.Security.Cryptography;
using System.Web;



using System.Web.Script.Serialization;
using Word = Microsoft.Office.Interop.Word;

namespace TermCorrectWPS
{
    public class Result
    {
        /// <summary>
        /// The class has no fields, so an instance carries nothing; it serves only as a namespace
        /// for the nested structs.
        /// </summary>
        public Result() { }

        public struct CorrectResult
        {
            /// <summary>
            /// Offset is an int here, while Wrong_info keeps its offset as a string, so moving data
            /// between the two needs a conversion.
            /// </summary>
            public int offset { get; set; }
            public string error_word { get; set; }
            public string right_word { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Confidence is held as text here but as a float in Wrong_info; numeric comparison
            /// needs parsing first.
            /// </summary>
            public string confidence { get; set; }
            public string error_classify { get; set; }
            public string text { get; set; }
        }
        public struct LoginCheckResult
        {
            /// <summary>
            /// The return code is a string, so checks against it compare text, and "0" and 0 do not
            /// match.
            /// </summary>
            public string ret_code { get; set; }
            public string token { get; set; }
            public string msg { get; set; }
        }
        public struct MondayUpdateResult
        {
            public string detail { get; set; }
            public string title { get; set; }
            public string time { get; set; }
        }
        public struct LoginResult
        {
            public string ret_code { get; set; }
            public string token { get; set; }
            public string msg { get; set; }
            public string username { get; set; }
        }
        public struct GetRightWordResult
        {
            public string right_word { get; set; }
            public string context { get; set; }
            public string add_time { get; set; }
        }
        public struct ReturnResult
        {
            public string return_code { get; set; }
            public string return_msg { get; set; }
        }
        public struct DictResult
        {
            public string msg { get; set; }
        }
        public struct VIPDictResult
        {
            public string msg { get; set; }
            public string ret_msg { get; set; }
        }
        public struct GetWrongWordResult
        {
            public string wrong_word { get; set; }
            public string right_word { get; set; }
            public string context { get; set; }
            public string add_time { get; set; }
        }
        public struct GetSpecialWordResult
        {
            public string special_word { get; set; }
            public string right_word { get; set; }
            public string context { get; set; }
            public string add_time { get; set; }
        }
        public struct GetVipPersonResult
        {
            public string name { get; set; }
            public string rank { get; set; }
            public string title { get; set; }
            public string add_time { get; set; }
        }
        public struct DomainResult
        {
            public string domain { get; set; }
            /// <summary>
            /// Weight is the only double in these records; a default instance has weight 0.
            /// </summary>
            public double weight { get; set; }
        }
        public struct UserInformation
        {
            public string nickname { get; set; }
            public string validity { get; set; }
            public string usercode { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Unlike the string ret_code and return_code fields elsewhere, this return_code is an
            /// int, so a default instance reports 0.
            /// </summary>
            public int return_code { get; set; }
        }
        public struct ListNumInformation
        {
            public string list_str { get; set; }
            /// <summary>
            /// Despite its name, this holds a Word.Range object rather than a number, and copying
            /// the struct copies only the reference to that range.
            /// </summary>
            public Word.Range paragraph_id { get; set; }
            public string type { get; set; }
        }
        public struct Send_Sms_Result
        {
            /// <summary>
            /// These properties use PascalCase, unlike the lowercase and snake_case names in the
            /// other records.
            /// </summary>
            public string Code { get; set; }
            public string Message { get; set; }
            public string RequestId { get; set; }
            public string BizId { get; set; }
        }
        public struct WechatLogin
        {
            public string ret_code { get; set; }
            public string successFlag { get; set; }
            public string token { get; set; }
            public string msg { get; set; }
        }
        public struct WrongType
        {
            public string id { get; set; }
            public string mid { get; set; }
            public string mtype { get; set; }
            public string wid { get; set; }
            public string wtype { get; set; }
            public string m_color { get; set; }
        }
        public struct WrongTypes
        {
            public string msg { get; set; }
            /// <summary>
            /// In a default WrongTypes this list is null, so readers must check for null before
            /// iterating.
            /// </summary>
            public List<WrongType> wrongType { get; set; }
        }
        public struct WrongReason
        {
            public string reason { get; set; }
            public string classify { get; set; }
            public string color { get; set; }
            public string pid { get; set; }
            public string id { get; set; }
        }
        public struct WrongReasons
        {
            public string msg { get; set; }
            /// <summary>
            /// As with wrongType, this list is null in a default instance, and a copied struct
            /// shares the same list object.
            /// </summary>
            public List<WrongReason> wrongReasonModels { get; set; }
        }
        public struct CBQueryWord
        {
            public string body { get; set; }
            public string code { get; set; }
            public string extra { get; set; }
            public string status { get; set; }
            public string success { get; set; }
            public string timestamp { get; set; }
        }
        public struct CBContent
        {
            public string docSource { get; set; }
            public string docXml { get; set; }
        }
        public struct CBBody
        {
            /// <summary>
            /// A default CBBody has a null content list, so code reading it must guard against
            /// null.
            /// </summary>
            public List<CBContent> content { get; set; }
        }

        /// <summary>
        /// 自然语言封装的数据
        /// </summary>
        public struct WpsSentence
        {
            public string text { get; set; }

            /// <summary>
            /// Start defaults to 0 when unset, which cannot be told apart from a sentence that
            /// really begins at position 0.
            /// </summary>
            public int start { get; set; }
        }
        public struct Wrong_info
        {
            /// <summary>
            /// Sentence_id is an int, so a default instance points at sentence 0.
            /// </summary>
            public int sentence_id { get; set; }
            public string text { get; set; }
            public string offset { get; set; }
            public string error_classify { get; set; }
            public string error_word { get; set; }
            public string right_word { get; set; }
            public float confidence { get; set; }
            public string type { get; set; }
        }
        public struct Json_Report
        {
            public string id { get; set; }
            public string article_content { get; set; }
            /// <summary>
            /// The list is shared between copies of a Json_Report, so adding to it through one copy
            /// shows through all of them.
            /// </summary>
            public List<Wrong_info> wrong_info { get; set; }
        }
        public struct Sci_Json
        {
            public string name { get; set; }
            public string id { get; set; }
        }
    }
}
