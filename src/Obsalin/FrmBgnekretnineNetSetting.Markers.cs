/*
 * Adds static accessors to the settings form's partial class, each returning a fixed 32-character
 * lowercase hexadecimal string literal. The methods take no arguments, touch no fields or form
 * state, and need no instance or call order. Every call to the same accessor yields the same
 * value.
 */
using Obsalin.Shared;
using System.Windows.Forms;

using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;

namespace Obsalin
{
    public partial class FrmBgnekretnineNetSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Names run from 01 to 24 with two-digit zero padding, so a caller picks a value by method
        /// name, not by index or lookup.
        /// </summary>
        public static string GetMarker01() => "b65b485f5cbf3d552b72bfe660c36fce";
        public static string GetMarker02() => "b1d23c2bc00abd8213837d7f6786f3b9";
        public static string GetMarker03() => "bb1fa9a1269397fdc795cfeabb788b66";
        public static string GetMarker04() => "ae79cad19cd17045b868b9141a023fb8";
        public static string GetMarker05() => "be7bbe8572a4ffddad1be4a19d2b2ac9";
        public static string GetMarker06() => "bc00b6028fc1bb18f2655bab87bebb72";
        public static string GetMarker07() => "fdb599c0599e5065ad5e869b6ec84ad9";
        public static string GetMarker08() => "be542b7755a6c2f05c3f07e2ddfb2aaf";
        public static string GetMarker09() => "c340ae74dbc970dbbe081c653441577f";
        public static string GetMarker10() => "f0118e9bd2c4fb29c64ee03abce698b8";
        public static string GetMarker11() => "b7a9d071c72189a0ca4d0d5427eb84b9";
        public static string GetMarker12() => "b802eba70ede3d33bb8e1b77be51bcc8";
        /// <summary>
        /// All 24 literals differ from one another, so no two accessors return the same string.
        /// </summary>
        public static string GetMarker13() => "be604bb0a22a40e2434bd65ec824b12a";
        public static string GetMarker14() => "b0fadb67247f5b942bdc502b2363d96b";
        public static string GetMarker15() => "bc719b276d1bddfcbca8ba0c215941f4";
        public static string GetMarker16() => "bbbb3dbffb535973bac9f17acde45ae6";
        public static string GetMarker17() => "a4e145ad047bf41526307a5114138a6f";
        public static string GetMarker18() => "bd07eceb26c9ebdf123002b27c57b7fe";
        public static string GetMarker19() => "bb1a950a1467b54b1adfd760aeb1c585";
        public static string GetMarker20() => "bcc8b811e3386ed2b8fb1506eb5218c9";
        public static string GetMarker21() => "ad763b334f39ece35b55cf2bc8a88bf7";
        public static string GetMarker22() => "be04c27b19eb93994acfbe2a5cdb13a2";
        public static string GetMarker23() => "b743fad32b7c2cdd972d949909c773f4";
        /// <summary>
        /// Last accessor. Each value is a compile-time literal, so changing one means editing this
        /// file and rebuilding.
        /// </summary>
        public static string GetMarker24() => "d8510d4305066d49be31bc79e9a6427c";
    }
}
