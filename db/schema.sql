-- Database of the retail library on PostgreSQL 15 (stands in for SQL Server).
-- Names are unquoted, so ASCII letters fold to lower case (颜色ID is stored as 颜色id).
-- Flags compared with 0/1 are integers; times of day are timestamps (Npgsql reads time as TimeSpan).
-- Load with: bash db/pg.sh <database>

-- T-SQL functions and operator the given SQL uses ---------------------------------------------

create function isnull(anycompatible, anycompatible) returns anycompatible
    language sql immutable as 'select coalesce($1, $2)';

-- str(number, length, decimals): the number rounded to the decimals, right-justified in length;
-- asterisks when it does not fit.
create function str(numeric, integer default 10, integer default 0) returns text
    language sql immutable as $$
    select case when $1 is null then null
                when length(round($1, $3)::text) > $2 then repeat('*', $2)
                else lpad(round($1, $3)::text, $2) end
$$;

create operator + (leftarg = text, rightarg = text, function = textcat);

-- Sales ------------------------------------------------------------------------------------------

create table rec_Piao_Out (
    销售票ID serial primary key,
    票号 varchar(50),
    日期 date,
    时间 timestamp,
    销售方式 varchar(50),
    票状态 varchar(50),
    门店ID int default 0,
    仓库ID int default 0,
    退入仓库ID int default 0,
    顾客ID int default 0,
    是否促销 int default 0,
    操作员 varchar(50),
    业务员 varchar(50),
    收款员 varchar(50),
    付款方式 varchar(50),
    付款说明 varchar(500),
    备注 varchar(500),
    数量 numeric(18,4) default 0,
    销售金额 numeric(18,4) default 0,
    成本金额 numeric(18,4) default 0,
    利润 numeric(18,4) default 0,
    收银 numeric(18,4) default 0,
    收款额 numeric(18,4) default 0,
    优惠额 numeric(18,4) default 0,
    欠款额 numeric(18,4) default 0
);

create table rec_Zhang_Out (
    销售帐ID serial primary key,
    销售票ID int default 0,
    库存ID int default 0,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    帐仓库ID int default 0,
    帐退入仓库ID int default 0,
    数量 numeric(18,4) default 0,
    吊牌价 numeric(18,4) default 0,
    售价 numeric(18,4) default 0,
    折扣 numeric(18,4) default 0,
    进价 numeric(18,4) default 0,
    销售金额 numeric(18,4) default 0,
    成本金额 numeric(18,4) default 0,
    利润 numeric(18,4) default 0,
    是否积分 varchar(10),
    赠品标志 int default 0,
    促销 varchar(50),
    促销类型 int default 0,
    促销ID int default 0
);

create table rec_Piao_Out_Order (
    订单票ID serial primary key,
    票号 varchar(50),
    业务员 varchar(50),
    状态 varchar(50),
    备注 varchar(500),
    录入日期 date,
    顾客ID int default 0,
    订单金额 numeric(18,4) default 0
);

create table rec_Zhang_Out_Order (
    订单帐ID serial primary key,
    订单票ID int default 0,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    数量 numeric(18,4) default 0,
    售价 numeric(18,4) default 0
);

create table rec_NowLib (
    库存ID serial primary key,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    仓库ID int default 0,
    库存数量 numeric(18,4) default 0,
    进价 numeric(18,4) default 0
);

-- Purchasing, transfers, stock-take -----------------------------------------------------------

create table rec_Piao_In (
    入库票ID serial primary key,
    票号 varchar(50),
    日期 date,
    时间 timestamp,
    供应商ID int default 0,
    仓库ID int default 0,
    操作员 varchar(50),
    票状态 varchar(50),
    付款方式 varchar(50),
    备注 varchar(500),
    入库金额 numeric(18,4) default 0,
    付款额 numeric(18,4) default 0,
    欠款额 numeric(18,4) default 0,
    优惠额 numeric(18,4) default 0
);

create table rec_Zhang_In (
    入库帐ID serial primary key,
    入库票ID int default 0,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    数量 numeric(18,4) default 0,
    成本价 numeric(18,4) default 0,
    成本金额 numeric(18,4) default 0
);

create table rec_Piao_In_Order (
    订单票ID serial primary key,
    票号 varchar(50),
    操作员 varchar(50),
    经办人 varchar(50),
    状态 varchar(50),
    备注 varchar(500),
    录入日期 date,
    交货日期 date,
    品种数 numeric(18,4) default 0,
    供应商ID int default 0,
    仓库ID int
);

create table rec_Zhang_In_Order (
    订单帐ID serial primary key,
    订单票ID int default 0,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    数量 numeric(18,4) default 0,
    进价 numeric(18,4) default 0
);

create table rec_Piao_To (
    调库票ID serial primary key,
    票号 varchar(50),
    日期 date,
    品种数 numeric(18,4) default 0,
    调库金额 numeric(18,4) default 0,
    操作员 varchar(50),
    审核状态 varchar(50),
    备注 varchar(500),
    从仓库ID int default 0,
    到仓库ID int default 0
);

create table rec_Zhang_To (
    调库帐ID serial primary key,
    调库票ID int default 0,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    数量 numeric(18,4) default 0,
    进价 numeric(18,4) default 0,
    金额 numeric(18,4) default 0
);

create table rec_PanDian (
    盘点ID serial primary key,
    仓库ID int default 0,
    操作员 varchar(50),
    开始日期 timestamp
);

create table rec_PanDianDetail (
    盘点明细ID serial primary key,
    盘点ID int default 0,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    库存数量 numeric(18,4) default 0,
    盘点数量 numeric(18,4) default 0,
    差异数量 numeric(18,4) default 0
);

-- Promotions -------------------------------------------------------------------------------------

create table Set_Marketing (
    促销ID serial primary key,
    门店ID int default 0,
    促销类型 int default 0,
    类型说明 varchar(50),
    是否启用 varchar(10),
    是否启用日期 int default 0,
    开始日期 date,
    结束日期 date,
    开始时段 timestamp,
    结束时段 timestamp,
    是否积分 varchar(10),
    参数1 numeric(18,4) default 0,
    参数2 numeric(18,4) default 0,
    参数3 numeric(18,4) default 0
);

create table Set_Marketing_Bargain (
    促销ID int not null,
    商品ID int not null,
    特价 numeric(18,4) default 0,
    限量 numeric(18,4) default 0,
    primary key (促销ID, 商品ID)
);

create table Set_Marketing_Detail (
    促销ID int not null,
    商品ID int not null,
    primary key (促销ID, 商品ID)
);

create table Set_Marketing_Rebate (
    促销ID int not null,
    商品ID int not null,
    primary key (促销ID, 商品ID)
);

-- Basic data -------------------------------------------------------------------------------------

create table doc_Goods (
    商品ID serial primary key,
    品名 varchar(100),
    款号 varchar(50),
    单位 varchar(20),
    品牌 varchar(50),
    季节 varchar(50),
    分类编号 varchar(50),
    条码格式 varchar(10),
    吊牌价 numeric(18,4) default 0,
    批发价 numeric(18,4) default 0,
    批发价1 numeric(18,4) default 0,
    批发价2 numeric(18,4) default 0,
    批发价3 numeric(18,4) default 0,
    会员价1 numeric(18,4) default 0,
    会员价2 numeric(18,4) default 0,
    会员价3 numeric(18,4) default 0,
    商品折扣 numeric(18,4) default 0,
    商品成份 varchar(200),
    备注 varchar(500)
);

create table doc_GoodsType (
    分类编号 varchar(50) primary key,
    名称 varchar(100)
);

create table doc_Color (
    颜色ID serial primary key,
    颜色 varchar(50),
    颜色编码 varchar(50),
    序号 int default 0,
    色彩 int default 0
);

create table doc_Size (
    尺码ID serial primary key,
    尺码 varchar(50),
    尺码编码 varchar(50),
    序号 int default 0
);

create table doc_Goods_Sizes (
    商品ID int not null,
    尺码ID int not null,
    primary key (商品ID, 尺码ID)
);

create table doc_Goods_Colors (
    商品ID int not null,
    颜色ID int not null,
    primary key (商品ID, 颜色ID)
);

create table doc_Tiaoma (
    条码ID serial primary key,
    商品ID int default 0,
    颜色ID int default 0,
    尺码ID int default 0,
    条码 varchar(100)
);

create table doc_Picture (
    图片ID serial primary key,
    分组 varchar(50),
    名称 varchar(100),
    数据 bytea
);

create table doc_Lib (
    仓库ID serial primary key,
    仓库名称 varchar(100),
    门店ID int default 0,
    序号 int default 0,
    是否停用 int default 0
);

create table doc_Shop (
    门店ID serial primary key,
    名称 varchar(100)
);

create table doc_Customer (
    顾客ID serial primary key,
    顾客名称 varchar(100),
    联系人 varchar(50),
    联系电话 varchar(50),
    联系方式2 varchar(50),
    顾客地址 varchar(200),
    顾客备注 varchar(500),
    条码 varchar(100),
    选定价格 varchar(20),
    会员价 varchar(20),
    应收额 numeric(18,4) default 0,
    预收款 numeric(18,4) default 0,
    顾客类型ID int default 0
);

create table doc_CustomerType (
    顾客类型ID serial primary key,
    类型名称 varchar(50),
    折扣 numeric(18,4) default 0
);

create table doc_Supplier (
    供应商ID serial primary key,
    名称 varchar(100),
    联系人 varchar(50),
    联系电话 varchar(50),
    地址 varchar(200),
    拼音码 varchar(50),
    供应商分类 varchar(50),
    供应商备注 varchar(500),
    应付额 numeric(18,4) default 0,
    预付款 numeric(18,4) default 0
);

create table doc_Employee (
    员工ID serial primary key,
    姓名 varchar(50),
    联系电话 varchar(50),
    门店ID int default 0,
    销售管理权 int default 0
);

create table doc_ShopGoods_Price (
    门店ID int not null,
    商品ID int not null,
    吊牌价 numeric(18,4) default 0,
    商品折扣 numeric(18,4) default 0,
    primary key (门店ID, 商品ID)
);

create table doc_SizeGroup (
    尺码组ID serial primary key,
    尺码组名称 varchar(50)
);

create table doc_ColorGroup (
    颜色组ID serial primary key,
    颜色组名称 varchar(50)
);

create table doc_small_items (
    MainID serial primary key,
    类别 varchar(50),
    名称 varchar(100),
    序号 int default 0
);

-- 收付类型: for which kind an item is usable: '收款', '付款' or '收付' (both).
create table doc_Finance_ZiChan (
    资产分类ID serial primary key,
    名称 varchar(100),
    收付类型 varchar(10)
);

create table sys_Operator (
    操作员ID serial primary key,
    姓名 varchar(50)
);

create table sys_ComputerLogin (
    本机号 varchar(50) primary key
);

-- Money and points -------------------------------------------------------------------------------

-- One row per receipt (收款, 单位ID = 顾客ID) or payment (付款, 单位ID = 供应商ID).
create table rec_YingSF_Rec (
    记录ID serial primary key,
    单位ID int default 0,
    收款或付款 varchar(10),
    单据号 varchar(50),
    日期 date,
    付款人 varchar(50),
    收款人 varchar(50),
    付款方式 varchar(50),
    金额 numeric(18,4) default 0,
    操作员 varchar(50),
    备注 varchar(500)
);

create table rec_Customer_JiFen (
    积分ID serial primary key,
    顾客ID int default 0,
    销售票ID int default 0,
    积分类型 varchar(50),
    积分变化 numeric(18,4) default 0
);

-- Rights and busy state ----------------------------------------------------------------------------

create table sys_Right (
    权限ID serial primary key,
    操作员ID int,
    权限组 varchar(50),
    权限名称 varchar(100)
);

-- A row while a ticket is open in a function (My_System.忙状态控制).
create table sys_BusyState (
    功能 varchar(50) not null,
    票ID int not null,
    时间 timestamp,
    primary key (功能, 票ID)
);
