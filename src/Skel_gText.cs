// TEMPORARY skeleton: delete this file when the real gText is written.
namespace BaseCode6 { internal static class gText{} }
