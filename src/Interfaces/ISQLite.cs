using SQLite;

namespace ALLATIX.PelsaRix.Interfaces
{
    /// <summary>
    /// プラットフォーム固有実装部のSQLite Like特殊クエリ対応用DBコネクションI/F
    /// </summary>
    public interface ISQLite
    {
        /// <summary>
        /// like検索対応のために
        /// SQLiteConnection型のインスタンスを作成して返却する
        /// DBの作成時に「COLLATE NOCASE」を付与しているため大文字小文字は同一視される
        /// </summary>
        /// <returns>SQLiteConnection「COLLATE NOCASE」付きのDBのSQLiteConnection型のインスタンス</returns>
        SQLiteConnection GetConnection();
    }
}
