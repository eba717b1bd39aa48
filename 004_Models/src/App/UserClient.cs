/*
 * Describes one client account: identity fields, four feature flags each paired with an end date,
 * device binding counters and an AppUserRole. Unless they are set, the DateTime fields default to
 * DateTime.MinValue and Role defaults to Retailer.
 */
using Models.Enums;
using System;

namespace Models.App
{
    public class UserClient
    {
        public Guid ClientGuid { get; set; }
        public string ClientName { get; set; }
        public string ClientCountry { get; set; }
        public string ClientSenderId { get; set; }
        //CashRegister 
        public bool CashRegister { get; set; }
        public DateTime CashRegisterEndDate { get; set; }
        //VIP api 
        public bool VipApi { get; set; }
        public DateTime VipEndDate { get; set; }
        //Archiev api
        public bool ArchievApi { get; set; }
        public DateTime ArchievEndDate { get; set; }
        //Sklad api
        public bool SkladApi { get; set; }
        public DateTime SkladEndDate { get; set; }
        public int BindedCount { get; set; }
        /// <summary>
        /// AllowBindings defaults to 1 and BindedCount to 0. Nothing in this class keeps
        /// BindedCount within AllowBindings.
        /// </summary>
        public int AllowBindings { get; set; } = 1;
        public string BindedDeviceName { get; set; } = string.Empty;
        public AppUserRole Role { get; set; }
    }
}
