// TEMPORARY skeleton: delete this file when the real gUtils is written.
namespace BaseCode6 { internal static class gUtils{} }
