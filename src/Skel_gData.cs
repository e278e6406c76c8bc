// TEMPORARY skeleton: delete this file when the real gData is written.
namespace BaseCode6 { internal static class gData{} }
