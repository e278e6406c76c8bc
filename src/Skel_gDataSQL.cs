// TEMPORARY skeleton: delete this file when the real gDataSQL is written.
namespace BaseCode6 { internal static class gDataSQL{} }
