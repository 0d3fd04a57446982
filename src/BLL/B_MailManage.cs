/*
 * Reads and writes mail subscription rows in the MailManage table through SqlHelper, and maps them
 * to and from M_MailManage. Lookups lowercase the address they are given, but saves store mm.Email
 * exactly as given, so a saved row is only found if its address was stored in lowercase.
 */
using System;
using System.Data;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    public class B_MailManage
    {
        /// <summary>
        /// Returns true when no row matches this lowercased email and subscription type, meaning
        /// the pair is still free.
        /// </summary>
        public bool SelectByEmail(string email, string strWhere, string type)
        {
            return SqlHelper.ExecuteTable("SELECT ID FROM MailManage WHERE Email=@p0 AND SubscribeToType=@p1", email.ToLower(), type).Rows.Count == 0;
        }
        public M_MailManage ConfirmEmail(string email)
        {
            // Picks the lowest-ID row whose State is 0 (false), and returns null when there is
            // none.
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM MailManage WHERE Email=@p0 AND State=0 ORDER BY ID LIMIT 1", email.ToLower());
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            M_MailManage mm = new M_MailManage();
            mm.ID = Convert.ToInt32(dr["ID"]);
            mm.UserID = Convert.ToInt32(dr["UserID"]);
            mm.Email = dr["Email"].ToString();
            mm.Postfix = dr["Postfix"].ToString();
            mm.State = Convert.ToBoolean(dr["State"]);
            mm.SubscribeToType = dr["SubscribeToType"].ToString();
            mm.AddTime = Convert.ToDateTime(dr["AddTime"]);
            mm.BackMostTime = Convert.ToDateTime(dr["BackMostTime"]);
            return mm;
        }
        public void GetInsert(M_MailManage mm)
        {
            Save(DBNull.Value, mm);
        }
        public void GetUpdate(M_MailManage mm)
        {
            Save(mm.ID, mm);
        }
        private void Save(object id, M_MailManage mm)
        {
            // VALUES has no column list, so the eight arguments must follow the table's column
            // order. GetInsert passes DBNull for the ID, while GetUpdate reuses mm.ID, so INSERT
            // OR REPLACE replaces a row that conflicts on a unique key.
            SqlHelper.ExecuteTable("INSERT OR REPLACE INTO MailManage VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", id, mm.UserID, mm.Email, mm.Postfix, mm.State, mm.SubscribeToType, mm.AddTime, mm.BackMostTime);
        }
    }
}
