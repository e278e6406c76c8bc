// TEMPORARY skeleton: delete this file when the real gMailbox is written.
namespace BaseCode6 { internal static class gMailbox{} }
