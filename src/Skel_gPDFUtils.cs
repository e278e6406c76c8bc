// TEMPORARY skeleton: delete this file when the real gPDFUtils is written.
namespace BaseCode6 { internal static class gPDFUtils{} }
