// TEMPORARY skeleton: delete this file when the real gLogs is written.
namespace BaseCode6 { internal static class gLogs{} }
