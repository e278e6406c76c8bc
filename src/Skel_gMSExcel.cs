// TEMPORARY skeleton: delete this file when the real gMSExcel is written.
namespace BaseCode6 { internal static class gMSExcel{} }
