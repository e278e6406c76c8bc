// TEMPORARY skeleton: delete this file when the real gCharEncrypt is written.
namespace BaseCode6 { internal static class gCharEncrypt{} }
