// TEMPORARY skeleton: delete this file when the real gPrefs is written.
namespace BaseCode6 { internal static class gPrefs{} }
