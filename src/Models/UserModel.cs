using SQLite;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// ユーザー情報のモデルです。
    /// </summary>
    public class UserModel : BaseDataObject
    {
        /// <summary>
        /// 参加者IDです。
        /// </summary>
        /// <value>The registers identifier.</value>
        [PrimaryKey]
        public string RegistersID { get; set; }

        /// <summary>
        /// 顧客IDです。
        /// </summary>
        /// <value>The customer identifier.</value>
        public string CustomerID { get; set; }

        /// <summary>
        /// 参加区分です。
        /// </summary>
        /// <value>The register division identifier.</value>
        public string RegisterDivisionID { get; set; }

        /// <summary>
        /// 認証トークンです。
        /// </summary>
        /// <value>The access token.</value>
        public string AccessToken { get; set; }

        /// <summary>
        /// 姓です。
        /// </summary>
        /// <value>The sei.</value>
        public string Sei { get; set; }

        /// <summary>
        /// 名です。
        /// </summary>
        /// <value>The mei.</value>
        public string Mei { get; set; }

        /// <summary>
        /// 姓 [フリガナ] です。
        /// </summary>
        /// <value>The sei.</value>
        public string Sei_F { get; set; }

        /// <summary>
        /// 名 [フリガナ] です。
        /// </summary>
        /// <value>The mei.</value>
        public string Mei_F { get; set; }

        /// <summary>
        /// 姓 [英語版] です。
        /// </summary>
        /// <value>The sei.</value>
        public string Sei_E { get; set; }

        /// <summary>
        /// 名 [英語版] です。
        /// </summary>
        /// <value>The mei.</value>
        public string Mei_E { get; set; }

        /// <summary>
        /// 業種です。
        /// </summary>
        /// <value>The corporation identifier.</value>
        public string CorporationID { get; set; }

        /// <summary>
        /// その他の業種です。
        /// </summary>
        /// <value>The name of the other corporation.</value>
        public string OtherCorporationName { get; set; }

        /// <summary>
        /// 役職です。
        /// </summary>
        /// <value>The position.</value>
        public string Position { get; set; }

        /// <summary>
        /// 会社名です。
        /// </summary>
        /// <value>The name of the register company.</value>
        public string RegisterCompanyName { get; set; }

        /// <summary>
        /// 会社名 [フリガナ] です。
        /// </summary>
        /// <value>The name of the register company.</value>
        public string RegisterCompanyNameKANA { get; set; }

        /// <summary>
        /// 会社名 [英語版] です。
        /// </summary>
        /// <value>The name of the register company.</value>
        public string RegisterCompanyNameAll { get; set; }

        /// <summary>
        /// 部署名です。
        /// </summary>
        /// <value>The post.</value>
        public string Post { get; set; }

        /// <summary>
        /// 郵便番号です。
        /// </summary>
        /// <value>The zip.</value>
        public string Zip { get; set; }

        /// <summary>
        /// 都道府県です。
        /// </summary>
        /// <value>The pref.</value>
        public string Pref { get; set; }

        /// <summary>
        /// 市区町村です。
        /// </summary>
        /// <value>The addr1.</value>
        public string Addr1 { get; set; }

        /// <summary>
        /// 番地です。
        /// </summary>
        /// <value>The addr2.</value>
        public string Addr2 { get; set; }

        /// <summary>
        /// ビル名です。
        /// </summary>
        /// <value>The addr3.</value>
        public string Addr3 { get; set; }

        /// <summary>
        /// 電話番号です。
        /// </summary>
        /// <value>The tel.</value>
        public string Tel { get; set; }

        /// <summary>
        /// FAXです。
        /// </summary>
        /// <value>The fax.</value>
        public string Fax { get; set; }

        /// <summary>
        /// メールアドレスです。
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; set; }

        /// <summary>
        /// Eメールのパスワードです。
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Eメールによる連絡を受け取れるか否かです。
        /// </summary>
        /// <value>The email ok.</value>
        public string EmailOK { get; set; }

        /// <summary>
        /// 郵便物による連絡の配信を希望するか否かです。
        /// </summary>
        /// <value>The post ok.</value>
        public string PostOK { get; set; }

        /// <summary>
        /// Kept as a string, like EmailOK and PostOK. The model does no parsing or validation, so
        /// whatever text the service sends is stored and returned unchanged.
        /// </summary>
        public string TelOK { get; set; }

        /// <summary>
        /// A second flag held alongside EmailOK. The model treats the two fields independently and
        /// does not keep them in step.
        /// </summary>
        public string EmailOK2 { get; set; }

        /// <summary>
        /// A second flag held alongside PostOK, stored as a raw string and not checked against
        /// PostOK.
        /// </summary>
        public string PostOK2 { get; set; }

        /// <summary>
        /// A second flag held alongside TelOK, stored as a raw string like the rest of the contact
        /// preferences.
        /// </summary>
        public string TelOK2 { get; set; }

        /// <summary>
        /// 20歳以上かどうかを確認するためのフラグです。
        /// </summary>
        /// <value>The agree20 years old.</value>
        public string Agree20YearsOld { get; set; }

        /// <summary>
        /// 開催地です。
        /// </summary>
        /// <value>The hall identifier.</value>
        public string HallID { get; set; }

        /// <summary>
        /// 出席フラグです。
        /// </summary>
        /// <value>The attendance.</value>
        public string Attendance { get; set; }

        /// <summary>
        /// 承認区分です。
        /// </summary>
        /// <value>The approval division.</value>
        public string ApprovalDivision { get; set; }

        /// <summary>
        /// お客様情報.所属会社名
        /// </summary>
        /// <value>The dept1.</value>
        public string Dept1 { get; set; }
    }
}
