<%@ Application Inherits="Mobile_Project_MVC.MvcApplication" Language="C#" %>
