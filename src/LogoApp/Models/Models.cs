/*
 * Plain shapes of the JSON that passes between the plug-in and its host: event requests, lookup
 * descriptions that AppHelper serializes into a lookup request, and the user and connection
 * configs it reads from GetConfig replies.
 */
using Newtonsoft.Json;
using PayrollApp.Core;
using System.Collections.Generic;

namespace LogoPayrollApp.LogoApp.Models
{
    public class EventRequest
    {
        public string type { get; set; }
        /// <summary>
        /// Typed object, so Json.NET reads any JSON value into it, with objects arriving as
        /// JObject.
        /// </summary>
        public object data { get; set; }
    }

    public class AppRights
    {
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class NetsisNetLookUp
    {
        /// <summary>
        /// Starts as an empty list, so fields can be added without a null check.
        /// </summary>
        public List<NetsisLookUpFields> LookUpFields { get; set; } = new List<NetsisLookUpFields>();
        public string LookUpCation { get; set; }
        // 1-based column of the picked row whose value the lookup returns.
        public int ReturnIndex { get; set; }
        public string ViewName { get; set; }
    }

    public class NetsisLookUpFields
    {
        public string FieldCaption { get; set; }
        public string FieldName { get; set; }
        public int FieldType { get; set; }
    }

    public class UserConfig
    {
        public string Username { get; set; }
        public int Branch { get; set; }
        public string SSOToken { get; set; }
        public PayrollIntegrationErpType AppType { get; set; }
    }

    public class ConnectionConfig
    {
        public string DBType { get; set; }
        public string dbname { get; set; }
        public string username { get; set; }
        public string password { get; set; }
    }
}
