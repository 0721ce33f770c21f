/*
 * Single-row payment record: the key defaults to 1, so each new instance targets the same SQLite
 * row, with flag "0" and QR flag false.
 */
using SQLite;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>入金表示モデル</summary>
    public class NyukinModel : BaseDataObject
    {
        [PrimaryKey]
        public int NyukinModelID { get; set; } = 1;
        /// <summary>入金完了フラグ</summary>
        public string NyukinFlag { get; set; } = "0";
        /// <summary>QR表示フラグ</summary>
        public bool QRDisplayedFlag { get; set; } = false;
    }
}
