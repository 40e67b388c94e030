-- The shop's database (T-SQL). Columns follow what the admin pages select, insert, update and read;
-- where a page reads by position (rs[2], dr[5], adr[4]) the column order matters.

create table YX_Template (
    YX_ID int identity(1,1) primary key,
    YX_Template_Name varchar(50),
    YX_Template_Dir varchar(50),
    YX_Template_Desc varchar(50),
    YX_Template_SelectedFlag int not null default 0
);

create table YX_CMSModel (
    YX_ID int identity(1,1) primary key,
    YX_TemplateType smallint,
    YX_CMSModelName varchar(50),
    YX_CMSType varchar(50),
    YX_CMSSM varchar(50),
    YX_CMSContent text,
    ChannelID smallint not null default 0
);

create table YX_CMSCSS (
    YX_ID int identity(1,1) primary key,
    YX_TemplateType smallint,
    YX_CssName varchar(50),
    YX_CssContent text
);

create table YX_ModCms (
    YX_ID int identity(1,1) primary key,
    YX_TemplateType smallint,
    YX_ModCMSName varchar(100),
    YX_ModCMSSM varchar(50),
    YX_ModCMSCode text,
    ChannelType smallint not null default 0
);

create table YX_CMS (
    YX_ID int identity(1,1) primary key,
    YX_CMS_Name varchar(50),
    YX_CMS_Code text,
    YX_CMS_SM varchar(5000),
    YX_CMS_Type varchar(50),
    YX_TemplateType smallint,
    ChannelType smallint not null default 0
);

create table YX_PageType (
    YX_ID int identity(1,1) primary key,
    Page_Type varchar(50),
    Page_TypeValue varchar(50)
);

create table YX_Channel (
    YX_ID int identity(1,1) primary key,
    YX_ChannelName varchar(50)
);

create table YX_Manage (
    YX_ID int identity(1,1) primary key,
    YX_AdminUser varchar(50),
    YX_AdminPwd varchar(50),
    YX_Stat int not null default 0,
    YX_LyStat int not null default 0
);

create table YX_LeaveMS (
    YX_ID int identity(1,1) primary key,
    YX_SendUser varchar(50),
    YX_RelUser varchar(50),
    YX_Start int not null default 0
);

create table YX_UserInfo (
    YX_UserID int identity(1,1) primary key,
    YX_User varchar(50),
    YX_Nickname varchar(50),
    YX_Money float not null default 0,
    YX_UserQQ varchar(50),
    YX_UserRank int not null default 0,
    YX_SfzPic varchar(200),
    YX_Authentication int not null default 0,
    YX_Credit int not null default 0,
    YX_BCredit int not null default 0,
    YX_Regtime datetime default getdate(),
    YX_LoginTime datetime default getdate()
);

create table YX_ProductClass (
    YX_ID int identity(1,1) primary key,
    YX_ClassName varchar(50)
);

create table YX_Product (
    YX_ID int identity(1,1) primary key,
    YX_ProductName varchar(100),
    YX_Class int not null default 0,
    YX_UserID int not null default 0,
    YX_ProPrice float not null default 0,
    YX_KcNum int not null default 0,
    YX_XsNum int not null default 0,
    YX_ViewNum int not null default 0,
    YX_Progmfs int not null default 0,
    YX_Projjpd float not null default 0,
    YX_Comity varchar(50),
    YX_Num int not null default 0,
    YX_Sj int not null default 0,
    YX_Proyxq int not null default 7,
    YX_Proyfdyf int not null default 0,
    YX_Propy float not null default 0,
    YX_Prokd float not null default 0,
    YX_Prosf int not null default 0,
    YX_Procs int not null default 0,
    YX_Proyb int not null default 0,
    YX_Probx int not null default 0,
    YX_Prohp int not null default 0,
    YX_Projyfs int not null default 0,
    YX_BMa varchar(50),
    YX_ProDw varchar(20),
    YX_ProWeight float not null default 0,
    YX_ProCon varchar(500),
    YX_ProXXCon text,
    YX_ProDZ varchar(200),
    YX_Bpic varchar(200),
    YX_Spic varchar(200),
    YX_PinPai int not null default 0,
    YX_Prosxid varchar(200),
    YX_ProSkin int not null default 0,
    YX_SStart int not null default 0,
    YX_OpenStart int not null default 0,
    YX_AddTime datetime default getdate()
);

create table YX_OrderForm (
    YX_ID int identity(1,1) primary key,
    YX_OrderFormID varchar(50),
    YX_ProID int,
    YX_ProName varchar(100),
    YX_UserID int,
    YX_ReUserID int,
    YX_SumCount int not null default 0,
    YX_SumPrice float not null default 0,
    YX_OrderDate datetime default getdate(),
    YX_OrderStart int not null default 1,
    YX_GuaStart int not null default 0,
    YX_ZfType int not null default 0,
    YX_OrderDis int not null default 1
);

create table YX_Store (
    YX_ID int identity(1,1) primary key,
    YX_Name varchar(50),
    YX_Money float not null default 0,
    YX_Ordinal int,
    YX_Num int not null default 0
);

create table YX_Shop (
    YX_ShopID int identity(1,1) primary key,
    YX_ShopUserID int,
    YX_ShopUser varchar(50),
    YX_ShopName varchar(100),
    YX_Shopdj int not null default 0,
    YX_ShopdjStart int not null default 0,
    YX_ShopMs int not null default 0,
    YX_DayTime int not null default 0,
    YX_EndTime datetime,
    YX_Stat int not null default 0,
    YX_GuaStart int not null default 0
);

create table YX_Rui (
    YX_ID int identity(1,1) primary key,
    YX_UserID int,
    YX_OrderID varchar(50),
    YX_Money float not null default 0,
    YX_Rui float not null default 0,
    YX_Start int not null default 30,
    YX_Time datetime default getdate()
);

create table YX_WebInfo (
    YX_ID int identity(1,1) primary key,
    YX_Ratio float not null default 0
);

create table YX_Onlinepayment (
    YX_ID int identity(1,1) primary key,
    YX_HankUser varchar(100),
    YX_HankXX varchar(100)
);

create table YX_Mailsubscribe (
    YX_ID int identity(1,1) primary key,
    YX_Mail varchar(100)
);

create table YX_Mark (
    YX_ID int identity(1,1) primary key,
    YX_UserID int,
    YX_Name varchar(100),
    YX_ClassID int
);

create table YX_PaiPai (
    YX_ID int identity(1,1) primary key,
    YX_ProID int,
    YX_ReUserID int,
    YX_ReUserCj float not null default 0,
    YX_AddDate datetime default getdate()
);

create table YX_Vote (
    YX_ID int identity(1,1) primary key,
    YX_ProID int,
    YX_MaiUser int,
    YX_VoteContent varchar(1000),
    YX_HfContent varchar(1000),
    YX_VoteTiem datetime default getdate(),
    YX_VoidHfTime datetime,
    YX_VoidType int not null default 1
);

create table YX_PinPai (
    YX_ID int identity(1,1) primary key,
    YX_PinPaiName varchar(50)
);

create table YX_ProSx (
    YX_ID int identity(1,1) primary key,
    YX_Name varchar(50),
    YX_ParentID int not null default 0
);

create table YX_ProSkin (
    YX_ID int identity(1,1) primary key,
    YX_SkinContent text,
    [default] int not null default 0
);

-- The first admin: admin / admin888 (the password is stored as its MD5).
insert into YX_Manage (YX_AdminUser, YX_AdminPwd) values ('admin', '7FEF6171469E80D32C0559F88B377245');

-- The page types that page models are made for.
insert into YX_PageType (Page_Type, Page_TypeValue) values ('首页', 'Index');
insert into YX_PageType (Page_Type, Page_TypeValue) values ('商品列表页', 'ProductList');
insert into YX_PageType (Page_Type, Page_TypeValue) values ('商品详细页', 'ShowProduct');
insert into YX_PageType (Page_Type, Page_TypeValue) values ('资讯详细页', 'ShowNews');

-- The template set in use on a new install.
insert into YX_Template (YX_Template_Name, YX_Template_Dir, YX_Template_Desc, YX_Template_SelectedFlag) values ('默认模板', 'skin', '默认模板方案', 1);

-- The site's settings: YX_Ratio is the per cent taken off a recharge.
insert into YX_WebInfo (YX_Ratio) values (0);

-- Online payment accounts; recharges pay through row 2 (merchant id in YX_HankXX, key in YX_HankUser).
insert into YX_Onlinepayment (YX_HankUser, YX_HankXX) values ('', '');
insert into YX_Onlinepayment (YX_HankUser, YX_HankXX) values ('', '');

-- Tier 0, the default shop tier, which every shop and seller without a paid tier has.
SET IDENTITY_INSERT YX_Store ON;
insert into YX_Store (YX_ID, YX_Name, YX_Money, YX_Ordinal, YX_Num) values (0, '普通店铺', 0, 0, 0);
SET IDENTITY_INSERT YX_Store OFF;
