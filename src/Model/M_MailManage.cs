/*
 * Holds one MailManage row. B_MailManage fills it field by field and saves its properties in the
 * order declared here.
 */
using System;

namespace EvreTix.Model
{
    public class M_MailManage
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Email { get; set; }
        public string Postfix { get; set; }
        /// <summary>
        /// Rows with State false (0) are the only ones ConfirmEmail returns.
        /// </summary>
        public bool State { get; set; }
        public string SubscribeToType { get; set; }
        public DateTime AddTime { get; set; }
        public DateTime BackMostTime { get; set; }
    }
}
