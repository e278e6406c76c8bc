// TEMPORARY skeleton: delete this file when the real gMSOutlook is written.
namespace BaseCode6 { internal static class gMSOutlook{} }
