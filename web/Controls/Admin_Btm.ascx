<%@ Control Language="C#" Inherits="Admin_Admin_Btm" %>
<div style="text-align:center; font-size:12px; color:#666; line-height:30px;">网店后台管理系统</div>
