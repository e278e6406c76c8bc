// TEMPORARY skeleton: delete this file when the real gTextSearch is written.
namespace BaseCode6 { internal static class gTextSearch{} }
