// TEMPORARY skeleton: delete this file when the real My.MyProject is written.
namespace BaseCode6.My { internal static class MyProject {} }
