// Stand-in for the Ajax library that the pages use: no package registry serves it. Written from its
// callers only: RegisterTypeForAjax adds a client proxy object named after the class, with one function per
// [AjaxMethod]; AjaxHandler (registered at ~/ajax/*.ashx) runs the method and answers {response, error}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() { }
        /// <summary>
        /// This stub ignores the session requirement, and every call runs through AjaxHandler with
        /// read-write session. The library itself uses this argument to choose what session access
        /// the method gets.
        /// </summary>
        public AjaxMethodAttribute(HttpSessionStateRequirement requirement) { }
    }

    public static class Utility
    {
        // Without a callback the call is synchronous and returns {response, error}; with a function as last
        // argument it is asynchronous and hands that object to the function.
        const string CoreScript =
            "var AjaxStub = { call: function (url, args) {\n" +
            "  var list = Array.prototype.slice.call(args), cb = null;\n" +
            "  if (list.length > 0 && typeof list[list.length - 1] == 'function') cb = list.pop();\n" +
            "  var xhr = new XMLHttpRequest();\n" +
            "  xhr.open('POST', url, cb != null);\n" +
            "  xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');\n" +
            "  var answer = function () { try { return JSON.parse(xhr.responseText); } catch (e) { return { response: null, error: xhr.responseText }; } };\n" +
            "  if (cb != null) xhr.onreadystatechange = function () { if (xhr.readyState == 4) cb(answer()); };\n" +
            "  xhr.send(JSON.stringify(list));\n" +
            "  return cb != null ? null : answer();\n" +
            "} };\n";

        public static void RegisterTypeForAjax(Type type)
        {
            Page page = HttpContext.Current == null ? null : HttpContext.Current.Handler as Page;
            if (page == null)
                return;
            string url = VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + ".ashx");
            StringBuilder proxy = new StringBuilder("var " + type.Name + " = {");
            foreach (MethodInfo method in AjaxMethods(type).GroupBy(m => m.Name).Select(g => g.First()))
                proxy.AppendFormat("\n  {0}: function () {{ return AjaxStub.call('{1}?m={0}', arguments); }},", method.Name, url);
            proxy.Append("\n  _type: '" + type.FullName + "'\n};");
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "AjaxStub", CoreScript, true);
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), type.FullName, proxy.ToString(), true);
        }

        internal static IEnumerable<MethodInfo> AjaxMethods(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true));
        }
    }

    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            object response = null;
            string error = null;
            try
            {
                string typeName = Path.GetFileNameWithoutExtension(context.Request.FilePath);
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false, true))
                    .FirstOrDefault(t => t != null);
                if (type == null)
                    throw new HttpException(404, "Unknown type " + typeName);
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                object[] raw = body.Trim().Length > 0 ? serializer.Deserialize<object[]>(body) : new object[0];
                MethodInfo method = Utility.AjaxMethods(type).FirstOrDefault(m => m.Name == context.Request.QueryString["m"]
                    && m.GetParameters().Length == raw.Length)
                    ?? Utility.AjaxMethods(type).FirstOrDefault(m => m.Name == context.Request.QueryString["m"]);
                if (method == null)
                    throw new HttpException(404, "Unknown method " + context.Request.QueryString["m"]);
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    args[i] = ConvertArgument(i < raw.Length ? raw[i] : null, parameters[i].ParameterType);
                object target = method.IsStatic ? null : Activator.CreateInstance(type);
                response = ToJsonValue(method.Invoke(target, args));
            }
            catch (TargetInvocationException e)
            {
                error = e.InnerException.Message;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(serializer.Serialize(new Dictionary<string, object> { { "response", response }, { "error", error } }));
        }

        public static object ConvertArgument(object value, Type type)
        {
            if (type.IsArray)
            {
                object[] items = value == null ? new object[0] : ((IEnumerable)value).Cast<object>().ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(ConvertArgument(items[i], type.GetElementType()), i);
                return array;
            }
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }

        public static object ToJsonValue(object value)
        {
            if (value is DataSet)
                return new Dictionary<string, object> { { "Tables", ((DataSet)value).Tables.Cast<DataTable>().Select(ToJsonValue).ToList() } };
            DataTable table = value as DataTable;
            if (table == null)
                return value is DBNull ? null : value;
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            foreach (DataRow row in table.Rows)
                rows.Add(table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c] is DBNull ? null : row[c]));
            return new Dictionary<string, object> { { "Rows", rows } };
        }
    }
}
