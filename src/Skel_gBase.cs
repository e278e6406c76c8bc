// TEMPORARY skeleton: delete this file when the real gBase is written.
namespace BaseCode6 { internal static class gBase{} }
