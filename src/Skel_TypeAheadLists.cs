// TEMPORARY skeleton: delete this file when the real TypeAheadLists is written.
namespace BaseCode6 { internal struct TypeAheadLists {} }
