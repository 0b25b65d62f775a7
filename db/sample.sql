-- The rows the example (example/) shows: a shop, operator 1 with its rights, three goods with
-- their colours, sizes and barcodes. Loaded into a new database by start.sh (db/pg.sh), so the
-- serial ids count from 1 in the order of the rows below.

insert into doc_Shop (名称) values ('总店');                                        -- 门店ID 1

insert into sys_Operator (姓名) values ('管理员');                                   -- 操作员ID 1
insert into sys_Right (操作员ID, 权限组, 权限名称) values
    (1, '菜单', '设计报表'),
    (1, '功能', '店铺更改');

insert into doc_GoodsType (分类编号, 名称) values ('01', '上衣'), ('02', '裤装');

insert into doc_Color (颜色, 颜色编码, 序号) values
    ('黑色', 'BK', 1),                                                               -- 颜色ID 1
    ('白色', 'WH', 2),                                                               -- 颜色ID 2
    ('蓝色', 'BL', 3);                                                               -- 颜色ID 3

insert into doc_Size (尺码, 尺码编码, 序号) values
    ('S', 'S', 1),                                                                   -- 尺码ID 1
    ('M', 'M', 2),                                                                   -- 尺码ID 2
    ('L', 'L', 3);                                                                   -- 尺码ID 3

-- 条码格式 '0': a barcode not in doc_Tiaoma is 款号+颜色编码+尺码编码.
insert into doc_Goods (品名, 款号, 单位, 品牌, 季节, 分类编号, 条码格式, 吊牌价, 批发价, 会员价1, 商品折扣, 商品成份) values
    ('圆领T恤', 'T1001', '件', '简衣', '夏', '01', '0', 99, 50, 89, 1, '棉100%'),        -- 商品ID 1
    ('长袖衬衫', 'C2001', '件', '简衣', '春', '01', '0', 199, 100, 179, 1, '棉60% 涤40%'), -- 商品ID 2
    ('牛仔裤', 'K3001', '条', '蓝河', '秋', '02', '0', 259, 130, 239, 0.9, '棉98% 氨纶2%'); -- 商品ID 3

insert into doc_Goods_Colors (商品ID, 颜色ID) values (1, 1), (1, 2), (2, 2), (3, 3);
insert into doc_Goods_Sizes (商品ID, 尺码ID) values (1, 1), (1, 2), (1, 3), (2, 2), (2, 3), (3, 2), (3, 3);

insert into doc_Tiaoma (商品ID, 颜色ID, 尺码ID, 条码) values
    (1, 1, 1, '6901001000011'),
    (1, 1, 2, '6901001000028'),
    (1, 1, 3, '6901001000035'),
    (3, 3, 2, '6903001000025'),
    (3, 3, 3, '6903001000032');
