<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>test</title></head>
<body><h2>Index</h2></body>
</html>
