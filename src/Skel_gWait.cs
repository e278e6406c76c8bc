// TEMPORARY skeleton: delete this file when the real gWait is written.
namespace BaseCode6 { internal static class gWait{} }
