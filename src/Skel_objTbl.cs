// TEMPORARY skeleton: delete this file when the real objTbl is written.
namespace BaseCode6 { internal partial class objTbl { internal virtual void ImageMarkerUpdated(ref string markerNumber, bool newMarker, bool markerDeleted, string fieldName){} } }
