<%@ Application Inherits="Total.Api.WebApiApplication" Language="C#" %>
