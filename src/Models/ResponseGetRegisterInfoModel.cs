/*
 * Carries the registrant profile returned by the register-info call: names in three forms, company
 * and department, address, contact details, consent flags, hall, attendance, approval status and
 * payment flag, all as strings. CopyToUserModel pushes these into a UserModel by reflection,
 * matching properties by name, so adding a property here with the same name as one on UserModel
 * makes it copy with no other change.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 登録情報取得レスポンスモデル
    /// </summary>
    public class ResponseGetRegisterInfoModel : ResponseModelBase
    {
        /// <summary>登録情報取得結果</summary>
        public List<GetRegisterInfoResult> Result { get; set; }
    }

    /// <summary>
    /// 登録情報取得結果モデル
    /// </summary>
    public class GetRegisterInfoResult : ResultModelBase
    {
        /// <summary>来場カスタマー番号</summary>
        public string CustomerID { get; set; }
        /// <summary>登録区分ID</summary>
        public string RegisterDivisionID { get; set; }
        /// <summary>姓</summary>
        public string Sei { get; set; }
        /// <summary>名</summary>
        public string Mei { get; set; }
        /// <summary>姓（フリガナ）</summary>
        public string Sei_F { get; set; }
        /// <summary>名（フリガナ）</summary>
        public string Mei_F { get; set; }
        /// <summary>姓（ローマ字）</summary>
        public string Sei_E { get; set; }
        /// <summary>名（ローマ字）</summary>
        public string Mei_E { get; set; }
        /// <summary>会社ID</summary>
        public string CorporationID { get; set; }
        /// <summary>会社名（その他）</summary>
        public string OtherCorporationName { get; set; }
        /// <summary>役職名</summary>
        public string Position { get; set; }
        /// <summary>部署・学校名・学科名</summary>
        public string RegisterCompanyName { get; set; }
        /// <summary>部署・学校名・学科名（フリガナ）</summary>
        public string RegisterCompanyNameKANA { get; set; }
        /// <summary>部署・学校名・学科名（フリガナ）</summary>
        public string RegisterCompanyNameAll { get; set; }
        /// <summary>郵便番号</summary>
        public string Post { get; set; }
        /// <summary>郵便番号７桁連続値</summary>
        public string Zip { get; set; }
        /// <summary>都道府県ID</summary>
        public string Pref { get; set; }
        /// <summary>市区町村</summary>
        public string Addr1 { get; set; }
        /// <summary>町域</summary>
        public string Addr2 { get; set; }
        /// <summary>番地・建物名</summary>
        public string Addr3 { get; set; }
        /// <summary>TEL</summary>
        public string Tel { get; set; }
        /// <summary>FAX</summary>
        public string Fax { get; set; }
        /// <summary>メールアドレス</summary>
        public string Email { get; set; }
        /// <summary>パスワード</summary>
        public string Password { get; set; }
        /// <summary>メール配信許諾（合同イベント）</summary>
        public string EmailOK { get; set; }
        /// <summary>印刷物配信許諾（合同イベント）</summary>
        public string PostOK { get; set; }
        /// <summary>電話連絡許諾（合同イベント）</summary>
        public string TelOK { get; set; }
        /// <summary>メール配信許諾（主催者関連団体宣伝）</summary>
        public string EmailOK2 { get; set; }
        /// <summary>印刷物配信許諾（主催者関連団体宣伝）</summary>
        public string PostOK2 { get; set; }
        /// <summary>電話連絡許諾（主催者関連団体宣伝）</summary>
        public string TelOK2 { get; set; }
        /// <summary>20歳に達している</summary>
        public string Agree20YearsOld { get; set; }
        /// <summary>ホールID</summary>
        public string HallID { get; set; }
        /// <summary>当日出欠情報</summary>
        public string Attendance { get; set; }
        /// <summary>登録承認ステータス</summary>
        public string ApprovalDivision { get; set; }
        /// <summary>部署名</summary>
        public string Dept1 { get; set; }

        /// <summary>同名のプロパティ値をユーザーモデルへコピー</summary>
        /// <param name="user">コピー先ユーザーモデル</param>
        public void CopyToUserModel(UserModel user)
        {
            // user must not be null, since GetType on it throws before anything is copied.
            Type userType = user.GetType();

            // Walks the public properties this result exposes, including those inherited from
            // ResultModelBase and NyukinFlag declared below; a source property with no same-named
            // property on UserModel is skipped.
            foreach (PropertyInfo pi in this.GetType().GetRuntimeProperties())
            {
                // CanRead guards the GetValue call below, so write-only properties are skipped.
                if (pi.CanRead)
                {
                    // パラメータがないインデクサじゃなければ
                    if (pi.GetIndexParameters().Length == 0)
                    {
                        // 同名のプロパティがUserオブジェクトにもあったらセット
                        var p = userType.GetRuntimeProperty(pi.Name);
                        // Matching is by name only and the target is checked for CanRead, so the
                        // target must also be writable and of a type that accepts the source value
                        // as is, or SetValue throws.
                        if (p != null && p.CanRead)
                        {
                            // Example: with Sei = "ABC" here and a string Sei on UserModel,
                            // user.Sei becomes "ABC"; a null source value is copied as null and
                            // replaces what the user held.
                            p.SetValue(user, pi.GetValue(this, null), null);
                        }
                    }
                }
            }
        }

        /// <summary>入金完了フラグ</summary>
        public string NyukinFlag { get; set; }
    }
}
