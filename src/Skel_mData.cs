// TEMPORARY skeleton: delete this file when the real mData is written.
namespace BaseCode6 { internal static class mData{} }
