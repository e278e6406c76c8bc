// TEMPORARY skeleton: delete this file when the real baseMain is written.
namespace BaseCode6 { internal class baseMain : System.Windows.Forms.Form { internal virtual void SetSecurity(){} internal virtual void OpenPage(){} internal virtual void ShowLoginName(string s){} internal virtual void RegisterLicenseShowMenu(){} internal virtual void FloatForm(bool b){} } }
