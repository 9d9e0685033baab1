<%@ WebHandler Language="C#" Class="DownloadFile" %>
