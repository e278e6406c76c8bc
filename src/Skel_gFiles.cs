// TEMPORARY skeleton: delete this file when the real gFiles is written.
namespace BaseCode6 { internal static class gFiles{} }
