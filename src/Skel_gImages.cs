// TEMPORARY skeleton: delete this file when the real gImages is written.
namespace BaseCode6 { internal static class gImages{} }
