-- Base data that no screen of the Production module maintains (loaded after schema.sql): company
-- structure, units, currencies, payment methods, storehouses, staff, suppliers, customers,
-- materials with BOMs and routings, working procedures, reason codes, form-number prefixes,
-- stock balances, a few sales orders and work centres. Sales dates fall in the current month.

-- Companies 1 and 2 (companytag), departments are the leaves.
insert into companystructure(id, parentid, organization, roottag, companytag, fullpath) values
	(1, 0, '华南机电有限公司', true, true, '1'),
	(2, 1, '华南机电东莞分公司', false, true, '1,2'),
	(3, 1, '生产部', false, false, '1,3'),
	(4, 1, '采购部', false, false, '1,4'),
	(5, 2, '分公司生产部', false, false, '1,2,5');

insert into basedata_metricunits(id, unitcode, unitname) values
	(1, 'PCS', '个'), (2, 'KG', '公斤'), (3, 'M', '米'), (4, 'BOX', '盒');

insert into basedata_colorcodes(id, colorcode, colorname) values (1, 'BK', '黑色'), (2, 'WH', '白色');
insert into basedata_stuffcodes(id, stuffcode, stuffname) values (1, 'ST', '钢'), (2, 'AL', '铝');
insert into basedata_currencies(id, currencycode, currencyname) values (1, 'RMB', '人民币'), (2, 'USD', '美元');
insert into basedata_paymentmethods(id, methodno, methodname) values (1, 'M30', '月结30天'), (2, 'CASH', '现金');

insert into basedata_storehouses(id, storehouseno, storehousename) values
	(1, 'WH01', '成品仓'), (2, 'WH02', '原料仓'), (3, 'WH03', '半成品仓');

insert into stock_staffs(id, staffno, staffname) values (1, 'S001', '王仓管'), (2, 'S002', '李仓管');

insert into basedata_suppliers(id, supplierno, shortname, fullname, currency, companyid) values
	(1, 'SUP001', '华达电镀', '东莞华达电镀厂', 1, 1),
	(2, 'SUP002', '精工喷涂', '深圳精工喷涂有限公司', 1, 1),
	(3, 'SUP101', '远东加工', 'Far East Processing Ltd.', 2, 2);

insert into basedata_customers(id, customerno, shortname, companyid) values
	(1, 'CUS001', '东方电器', 1), (2, 'CUS002', '海成贸易', 1);

insert into account_reasoncodes(id, reasoncode, reason) values
	(1, 'R01', '正常收货'), (2, 'R02', '品质不良'), (3, 'R03', '数量短缺');

-- P001 is made from S001, S002 and R004; S001 from R001 and R002 (substitute R005); S002 from R003.
-- P002 has a BOM and a routing that are not approved.
insert into pbom_materials(id, materialno, materialname, standard, stockunit, colorid, stuffid, safestocks, abc, refill, ptos) values
	(1, 'P001', '电风扇', 'FS-40', 1, 2, null, 10, 'a', 0, 1),
	(2, 'S001', '电机组件', 'M-40', 1, null, 1, 0, 'b', 0, 1),
	(3, 'S002', '扇叶组件', 'B-40', 1, 2, null, 0, 'b', 0, 1),
	(4, 'R001', '漆包铜线', '0.5mm', 2, null, null, 20, 'a', 0, 1),
	(5, 'R002', '硅钢片', '40x40', 1, null, 1, 200, 'b', 6, 1),
	(6, 'R005', '硅钢片(代用)', '40x40B', 1, null, 1, 0, 'b', 0, 1),
	(7, 'R003', '塑料粒子', 'ABS', 2, 2, null, 10, 'b', 0, 25),
	(8, 'R004', '螺丝', 'M4x10', 1, null, 1, 500, 'c', 0, 100),
	(9, 'P002', '台灯', 'TD-1', 1, 1, 2, 0, 'a', 0, 1);

insert into pbom_boms(id, materialid, companyid, checked) values
	(1, 1, 1, true), (2, 2, 1, true), (3, 3, 1, true), (4, 9, 1, false);

insert into pbom_bomdetails(bomid, sno, materialid, dosage, radix, lossrate) values
	(1, '0001', 2, 1, 1, 0),
	(1, '0002', 3, 1, 1, 0),
	(1, '0003', 8, 4, 1, 0),
	(2, '0001', 4, 1, 2, 2),
	(2, '0002', 5, 20, 1, 0),
	(3, '0001', 7, 3, 10, 5),
	(4, '0001', 8, 2, 1, 0);

insert into engineering_workingprocedures(id, wpno, wpname, iscommissionwp) values
	(1, 'WP01', '装配', false),
	(2, 'WP02', '绕线', false),
	(3, 'WP03', '注塑', false),
	(4, 'WP04', '电镀', true),
	(5, 'WP05', '包装', false);

insert into engineering_eboms(id, materialid, companyid, checked) values
	(1, 1, 1, true), (2, 2, 1, true), (3, 3, 1, true), (4, 9, 1, false);

insert into engineering_ebomdetails(ebomid, sno, wpid) values
	(1, '0001', 1), (1, '0002', 5),
	(2, '0001', 2), (2, '0002', 4),
	(3, '0001', 3),
	(4, '0001', 1);

-- Form-number prefixes: production A-F, stock J/K and purchase requisitions of company 1.
insert into production_formnoprefixes(id, formname, formtype, formnoprefix, companyid) values
	(1, '工作单', 'A', 'GD', 1),
	(2, '加工单', 'B', 'JG', 1),
	(3, '完工单', 'C', 'WG', 1),
	(4, '加工取消单', 'D', 'QX', 1),
	(5, '委外加工单', 'E', 'WW', 1),
	(6, '重工单', 'F', 'CG', 1);

insert into stock_formnoprefixes(id, formname, formtype, formnoprefix, companyid) values
	(1, '委外收货单', 'J', 'WS', 1),
	(2, '委外退料单', 'K', 'WT', 1);

insert into purchase_formnoprefixes(id, formname, formtype, formnoprefix, companyid) values
	(1, '请购单', 'B', 'QG', 1);

insert into sale_formnoprefixes(id, formname, formtype, formnoprefix, companyid) values
	(1, '销售订单', 'A', 'XS', 1);

insert into production_workcenters(id, centerno, centername, iskeycenter, companyid) values
	(1, 'WC01', '装配车间', true, 1),
	(2, 'WC02', '电机车间', false, 1),
	(3, 'WC03', '注塑车间', false, 1),
	(4, 'WC11', '分公司车间', false, 2);

insert into stock_stockbalances(materialid, companyid, balance) values
	(1, 1, 5), (4, 1, 30), (5, 1, 1000), (7, 1, 50), (8, 1, 2000);

-- Order XS000001 (checked): 100 fans, 20 shipped and 5 returned; 50 lamps. XS000002 is not checked.
insert into sale_orders(id, formno, formdate, formtype, customerid, checked) values
	(1, 'XS000001', date_trunc('month', localtimestamp) + interval '1 day', 1, 1, true),
	(2, 'XS000002', date_trunc('month', localtimestamp) + interval '2 days', 1, 2, false);

insert into sale_orderdetails(id, formid, sno, materialid, quantity, price, deliverydate) values
	(1, 1, '0001', 1, 100, 120, date_trunc('month', localtimestamp) + interval '20 days'),
	(2, 1, '0002', 9, 50, 60, date_trunc('month', localtimestamp) + interval '20 days'),
	(3, 2, '0001', 1, 30, 120, date_trunc('month', localtimestamp) + interval '25 days');

insert into sale_shipments(id, formno, formdate, checked) values (1, 'CH000001', date_trunc('month', localtimestamp) + interval '3 days', true);
insert into sale_shipmentdetails(formid, orderdetailid, shipqty) values (1, 1, 20);
insert into sale_returns(id, formno, formdate, checked) values (1, 'TH000001', date_trunc('month', localtimestamp) + interval '4 days', true);
insert into sale_returndetails(formid, orderdetailid, quantity) values (1, 1, 5);

-- Job order GD000001 (checked) for 20 fans P001 in work centre WC01, with its MRP row and its two
-- manufacturing steps (装配, 包装); process order JG000001 (checked) takes 12 of the assembly step,
-- and finishing order WG000001 reports 8 of them finished.
insert into production_jobforms(id, formno, formdate, formtype, manufacturedate, deliverydate, workcenterid, storehouseid, checked, creator) values
	(1, 'GD000001', date_trunc('month', localtimestamp) + interval '2 days', 1, date_trunc('month', localtimestamp) + interval '5 days',
		date_trunc('month', localtimestamp) + interval '15 days', 1, 1, true, 1);
insert into production_jobdetails(id, sno, jobid, materialid, quantity, deliverydate) values
	(1, '0001', 1, 1, 20, date_trunc('month', localtimestamp) + interval '15 days');
insert into production_jobmrps(id, jobid, jobdetailid, materialid, quantity, unit, manufactureqty) values (1, 1, 1, 1, 20, 1, 20);
insert into production_jobformdetails(id, jobmrpid, wpid, quantity, manufactureqty, deliverydate) values
	(1, 1, 1, 20, 20, date_trunc('month', localtimestamp) + interval '12 days'),
	(2, 1, 5, 20, 20, date_trunc('month', localtimestamp) + interval '15 days');
insert into production_processforms(id, formno, formdate, formtype, workcenterid, checked, creator) values
	(1, 'JG000001', date_trunc('month', localtimestamp) + interval '6 days', 2, 1, true, 1);
insert into production_processformdetails(id, sno, formid, jobdetailid, quantity, begindate, finishdate) values
	(1, '0001', 1, 1, 12, date_trunc('month', localtimestamp) + interval '6 days', date_trunc('month', localtimestamp) + interval '10 days');
insert into production_finishingforms(id, formno, formdate, formtype, workcenterid, creator) values
	(1, 'WG000001', date_trunc('month', localtimestamp) + interval '10 days', 3, 1, 1);
insert into production_finishingformdetails(id, sno, formid, processformdetailid, quantity) values (1, '0001', 1, 1, 8);
update production_formnoprefixes set currentno = 1 where id in (1, 2, 3);

-- The explicit ids above leave the sequences behind.
do $$
declare
	t text;
begin
	for t in select table_name from information_schema.columns
		where table_schema = 'public' and column_name = 'id' and column_default like 'nextval%'
	loop
		execute format('select setval(pg_get_serial_sequence(%L, ''id''), coalesce((select max(id) from %I), 0) + 1, false)', t, t);
	end loop;
end $$;
