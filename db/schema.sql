-- Schema of the Production module on PostgreSQL 15 (standing in for its SQL Server database):
-- the tables, views, functions and procedures that src/*.cs reads or executes, and the metadata of
-- every object id the screens use. Load into an empty database after stubs/SqlServer/sqlserver.sql.
-- Ids are int4 serial, quantities and prices numeric(18,4), bit columns boolean, dates timestamp.
-- No foreign keys: the code deletes in its own order and uses 0 for "none" in several id columns.

-- ---------------------------------------------------------------- organisation and base data
create table companystructure (
	id serial primary key,
	parentid int not null default 0,
	organization varchar(100) not null,
	roottag boolean not null default false,
	companytag boolean not null default false,
	fullpath varchar(200),
	description text
);

create table basedata_metricunits (
	id serial primary key,
	unitcode varchar(20) not null,
	unitname varchar(50)
);

create table basedata_colorcodes (
	id serial primary key,
	colorcode varchar(20),
	colorname varchar(50)
);

create table basedata_stuffcodes (
	id serial primary key,
	stuffcode varchar(20),
	stuffname varchar(50)
);

create table basedata_currencies (
	id serial primary key,
	currencycode varchar(20) not null,
	currencyname varchar(50)
);

create table basedata_paymentmethods (
	id serial primary key,
	methodno varchar(20) not null,
	methodname varchar(50)
);

create table basedata_suppliers (
	id serial primary key,
	supplierno varchar(30) not null,
	shortname varchar(100),
	fullname varchar(200),
	currency int,
	companyid int
);

create table basedata_customers (
	id serial primary key,
	customerno varchar(30) not null,
	shortname varchar(100),
	companyid int
);

create table basedata_storehouses (
	id serial primary key,
	storehouseno varchar(30) not null,
	storehousename varchar(100)
);

create table stock_staffs (
	id serial primary key,
	staffno varchar(30) not null,
	staffname varchar(50)
);

create table account_reasoncodes (
	id serial primary key,
	reasoncode varchar(30) not null,
	reason varchar(100)
);

-- ---------------------------------------------------------------- materials, BOMs, routings
-- refill: substitute material id (0 none); ptos: stock units per purchase unit (0 read as 1).
create table pbom_materials (
	id serial primary key,
	materialno varchar(50) not null,
	materialname varchar(100),
	standard varchar(100),
	stockunit int,
	colorid int,
	stuffid int,
	safestocks numeric(18,4) not null default 0,
	abc char(1),
	refill int not null default 0,
	ptos numeric(18,4) not null default 1
);

create table pbom_boms (
	id serial primary key,
	materialid int not null,
	companyid int not null,
	checked boolean not null default false,
	description text
);

-- One component of a BOM: quantity = parent quantity * dosage / radix * (1 + lossrate / 100), the
-- loss rate being a percentage.
create table pbom_bomdetails (
	id serial primary key,
	bomid int not null,
	sno varchar(10),
	materialid int not null,
	dosage numeric(18,4) not null default 1,
	radix numeric(18,4) not null default 1,
	lossrate numeric(18,4) not null default 0
);

create table engineering_workingprocedures (
	id serial primary key,
	wpno varchar(30) not null,
	wpname varchar(100),
	iscommissionwp boolean not null default false,
	description text
);

-- Routings. engineering_ebomdetails is read with b.* beside checked, iscommissionwp, materialno and
-- materialname (JobForm.cs), so it has none of those columns.
create table engineering_eboms (
	id serial primary key,
	materialid int not null,
	companyid int not null,
	checked boolean not null default false,
	description text
);

create table engineering_ebomdetails (
	id serial primary key,
	ebomid int not null,
	sno varchar(10),
	wpid int not null
);

-- ---------------------------------------------------------------- form-number prefixes
-- currentno is the running number of the prefix; the Insert* procedures take the next one.
create table production_formnoprefixes (
	id serial primary key,
	formname varchar(50),
	formtype char(1) not null,
	formnoprefix varchar(20),
	description text,
	companyid int,
	currentno int not null default 0
);

create table stock_formnoprefixes (
	id serial primary key,
	formname varchar(50),
	formtype char(1) not null,
	formnoprefix varchar(20),
	description text,
	companyid int,
	currentno int not null default 0
);

create table purchase_formnoprefixes (
	id serial primary key,
	formname varchar(50),
	formtype char(1) not null,
	formnoprefix varchar(20),
	description text,
	companyid int,
	currentno int not null default 0
);

create table sale_formnoprefixes (
	id serial primary key,
	formname varchar(50),
	formtype char(1),
	formnoprefix varchar(20),
	companyid int
);

-- ---------------------------------------------------------------- sales (maintained by the sales module)
create table sale_orders (
	id serial primary key,
	formno varchar(30) not null,
	formdate timestamp,
	formtype int,
	customerid int,
	checked boolean not null default false,
	description text
);

create table sale_orderdetails (
	id serial primary key,
	formid int not null,
	sno varchar(10),
	materialid int not null,
	quantity numeric(18,4) not null default 0,
	price numeric(18,4) not null default 0,
	deliverydate timestamp,
	planned boolean not null default false
);

create table sale_shipments (
	id serial primary key,
	formno varchar(30),
	formdate timestamp,
	checked boolean not null default false
);

create table sale_shipmentdetails (
	id serial primary key,
	formid int not null,
	orderdetailid int not null,
	shipqty numeric(18,4) not null default 0
);

create table sale_returns (
	id serial primary key,
	formno varchar(30),
	formdate timestamp,
	checked boolean not null default false
);

create table sale_returndetails (
	id serial primary key,
	formid int not null,
	orderdetailid int not null,
	quantity numeric(18,4) not null default 0
);

-- ---------------------------------------------------------------- production
create table production_workcenters (
	id serial primary key,
	centerno varchar(30) not null,
	centername varchar(100),
	iskeycenter boolean not null default false,
	description text,
	companyid int
);

create table production_jobforms (
	id serial primary key,
	formno varchar(30) not null,
	formdate timestamp,
	formtype int,
	manufacturedate timestamp,
	deliverydate timestamp,
	workcenterid int,
	storehouseid int,
	checked boolean not null default false,
	closed boolean not null default false,
	checker int,
	creator int,
	createdate timestamp not null default localtimestamp(0),
	description text
);

-- orderdetailid: sale_orderdetails.id, 0 = none.
create table production_jobdetails (
	id serial primary key,
	sno varchar(10),
	jobid int not null,
	materialid int not null,
	orderqty numeric(18,4) not null default 0,
	quantity numeric(18,4) not null default 0,
	deliverydate timestamp,
	orderdetailid int not null default 0
);

-- MRP tree of a job. parentid 0 = root. fullpath is the comma list of the ids from the root down,
-- each id zero-padded to 10 digits, so "path%" is a row and its subtree, "path,%" its subtree, and
-- ordering by fullpath lists every row after its parent; lc is the depth (root 0). Both are set by
-- the insert trigger below.
create table production_jobmrps (
	id serial primary key,
	jobid int not null,
	jobdetailid int,
	parentid int not null default 0,
	materialid int not null,
	quantity numeric(18,4) not null default 0,
	unit int,
	dosage numeric(18,4) not null default 1,
	lossrate numeric(18,4) not null default 0,
	radix numeric(18,4) not null default 1,
	manufactureqty numeric(18,4) not null default 0,
	purchaseqty numeric(18,4) not null default 0,
	fullpath varchar(1000) collate "C",
	lc int not null default 0
);

-- Manufacturing steps of a job (制造明细), one per routing step of an MRP row to make.
create table production_jobformdetails (
	id serial primary key,
	jobmrpid int not null,
	wpid int,
	quantity numeric(18,4) not null default 0,
	manufactureqty numeric(18,4) not null default 0,
	commissionqty numeric(18,4) not null default 0,
	deliverydate timestamp
);

create table production_jobtoorderdetail (
	id serial primary key,
	jobid int not null,
	orderdetailid int not null
);

create table production_processforms (
	id serial primary key,
	formno varchar(30) not null,
	formdate timestamp,
	formtype int,
	workcenterid int,
	checked boolean not null default false,
	checkeddate timestamp,
	checker int,
	creator int,
	createdate timestamp not null default localtimestamp(0),
	modifier int,
	modifieddate timestamp,
	description text
);

-- jobdetailid: production_jobformdetails.id.
create table production_processformdetails (
	id serial primary key,
	sno varchar(10),
	formid int not null,
	jobdetailid int not null,
	quantity numeric(18,4) not null default 0,
	begindate timestamp,
	finishdate timestamp
);

create table production_finishingforms (
	id serial primary key,
	formno varchar(30) not null,
	formdate timestamp,
	formtype int,
	workcenterid int,
	checked boolean not null default false,
	checkeddate timestamp,
	checker int,
	creator int,
	createdate timestamp not null default localtimestamp(0),
	modifier int,
	modifieddate timestamp,
	description text
);

create table production_finishingformdetails (
	id serial primary key,
	sno varchar(10),
	formid int not null,
	processformdetailid int not null,
	quantity numeric(18,4) not null default 0
);

create table production_commissionforms (
	id serial primary key,
	formno varchar(30) not null,
	formdate timestamp,
	formtype int,
	processor int,
	currency int,
	paymentmethodid int,
	checked boolean not null default false,
	checkeddate timestamp,
	checker int,
	creator int,
	createdate timestamp not null default localtimestamp(0),
	modifier int,
	modifieddate timestamp,
	description text
);

-- jobdetailid: production_jobformdetails.id; pricingunit: basedata_metricunits.id, 0 = none.
create table production_commissionformdetails (
	id serial primary key,
	sno varchar(10),
	formid int not null,
	jobdetailid int not null,
	quantity numeric(18,4) not null default 0,
	price numeric(18,4) not null default 0,
	pricingunit int not null default 0,
	pricingqty numeric(18,4) not null default 0,
	drawdate timestamp
);

create table production_commissionprices (
	id serial primary key,
	processor int not null,
	materialid int not null,
	wpid int not null,
	currency int not null,
	price numeric(18,4) not null default 0,
	pricingunit int,
	creater int,
	createdate timestamp not null default localtimestamp(0),
	modifier int,
	modifieddate timestamp,
	description text
);

-- Subcontract receipts (ac true, prefix type J) and returns (ac false, prefix type K).
create table production_receivecommitments (
	id serial primary key,
	formno varchar(30) not null,
	formdate timestamp,
	formtype int,
	processor int,
	storehouseid int,
	stockstaff int,
	ac boolean not null default true,
	checked boolean not null default false,
	checkeddate timestamp,
	checker int,
	creator int,
	createdate timestamp not null default localtimestamp(0),
	modifier int,
	modifieddate timestamp,
	description text
);

-- commissiondetailid: production_commissionformdetails.id; reasoncodeid 0 = none.
create table production_receivecommitmentdetails (
	id serial primary key,
	sno varchar(10),
	formid int not null,
	commissiondetailid int not null,
	quantity numeric(18,4) not null default 0,
	pricingqty numeric(18,4) not null default 0,
	reasoncodeid int not null default 0
);

-- Requisition settings, one row per company (TOPQSettings).
create table production_settings (
	id serial primary key,
	rqformtype int,
	rqorganization int,
	requester varchar(50),
	companyid int
);

-- ---------------------------------------------------------------- stock (maintained by the stock module)
create table stock_stockbalances (
	id serial primary key,
	materialid int not null,
	companyid int not null,
	balance numeric(18,4) not null default 0,
	unique (materialid, companyid)
);

-- Material issued to, returned from and delivered by process-order lines (processitemid).
create table stock_batchmaterialrequisitiondetails (
	id serial primary key,
	processitemid int not null,
	materialid int not null,
	quantity numeric(18,4) not null default 0
);

create table stock_batchmaterialreturndetails (
	id serial primary key,
	processitemid int not null,
	materialid int not null,
	quantity numeric(18,4) not null default 0
);

create table stock_workshopdeliverydetails (
	id serial primary key,
	processitemid int not null,
	materialid int not null,
	quantity numeric(18,4) not null default 0
);

-- ---------------------------------------------------------------- purchase requisitions
create table purchase_requestforms (
	id serial primary key,
	formno varchar(30) not null,
	formdate timestamp,
	formtype int,
	organization int,
	requester varchar(50),
	requireddate timestamp,
	jobid int,
	checked boolean not null default false,
	creator int,
	createdate timestamp not null default localtimestamp(0),
	description text
);

-- quantity in purchase units; receivedqty is kept by the purchase module.
create table purchase_requestformdetails (
	id serial primary key,
	formid int not null,
	sno varchar(10),
	materialid int not null,
	requireddate timestamp,
	quantity numeric(18,4) not null default 0,
	confirmqty numeric(18,4) not null default 0,
	receivedqty numeric(18,4) not null default 0
);

create table purchase_rqdetailstomrps (
	id serial primary key,
	rqdetailid int not null,
	mrpid int not null
);

-- ---------------------------------------------------------------- system objects (metadata)
-- selectclause: "select <cols> from <view>" with no where and no order by; its columns are the
-- sys_objectcolumns rows in sno order, the first being the row key id. tablename is the table a
-- list deletes from (and, for a detail object, masterfield is its column holding the document id).
create table sys_objects (
	id int primary key,
	name varchar(100),
	tablename varchar(100),
	selectclause text not null,
	orderclause text,
	masterfield varchar(50),
	reportsql text
);

create table sys_objectcolumns (
	id serial primary key,
	objectid int not null,
	sno int not null,
	fieldname varchar(100),
	caption varchar(100),
	gridcolumnwidth int not null default 100
);

-- ================================================================ triggers
-- fullpath and lc of a new MRP row from its parent (the id is already drawn from the sequence).
create function production_jobmrps_path() returns trigger language plpgsql as $$
declare
	v_path varchar;
	v_lc int;
begin
	if new.parentid <> 0 then
		select fullpath, lc into v_path, v_lc from production_jobmrps where id = new.parentid;
	end if;
	if v_path is null then
		new.fullpath := lpad(new.id::text, 10, '0');
		new.lc := 0;
	else
		new.fullpath := v_path || ',' || lpad(new.id::text, 10, '0');
		new.lc := v_lc + 1;
	end if;
	return new;
end $$;

create trigger production_jobmrps_path before insert on production_jobmrps
	for each row execute function production_jobmrps_path();

-- Receipts and returns of one subcontract line: what is returned never exceeds what is received,
-- and received minus returned never exceeds the ordered quantity. A line that breaks this, or a
-- change or deletion that would leave it broken (a receipt used by later returns), is refused.
create function production_commissionline_check(p_commissiondetailid int, p_deleting boolean) returns void language plpgsql as $$
declare
	v_qty numeric;
	v_rec numeric;
	v_ret numeric;
begin
	select quantity into v_qty from production_commissionformdetails where id = p_commissiondetailid;
	select coalesce(sum(l.quantity) filter (where h.ac), 0), coalesce(sum(l.quantity) filter (where not h.ac), 0)
		into v_rec, v_ret
		from production_receivecommitmentdetails l join production_receivecommitments h on l.formid = h.id
		where l.commissiondetailid = p_commissiondetailid;
	if v_ret > v_rec then
		raise exception '委外明细%的退料数量(%)超过已收货数量(%)', p_commissiondetailid, v_ret, v_rec;
	end if;
	if v_qty is null then
		if not p_deleting then
			raise exception '委外明细%不存在', p_commissiondetailid;
		end if;
	elsif v_rec - v_ret > v_qty then
		raise exception '委外明细%的收货数量(%)超过委外数量(%)', p_commissiondetailid, v_rec - v_ret, v_qty;
	end if;
end $$;

create function production_receivecommitmentdetails_check() returns trigger language plpgsql as $$
begin
	if tg_op = 'INSERT' then
		perform production_commissionline_check(new.commissiondetailid, false);
	elsif tg_op = 'UPDATE' then
		perform production_commissionline_check(new.commissiondetailid, false);
		if old.commissiondetailid <> new.commissiondetailid then
			perform production_commissionline_check(old.commissiondetailid, true);
		end if;
	else
		perform production_commissionline_check(old.commissiondetailid, true);
	end if;
	return null;
end $$;

create trigger production_receivecommitmentdetails_check after insert or update or delete on production_receivecommitmentdetails
	for each row execute function production_receivecommitmentdetails_check();

-- A receipt or return is deleted only after its lines (which the rule above may keep).
create function production_receivecommitments_delete() returns trigger language plpgsql as $$
begin
	if exists (select 1 from production_receivecommitmentdetails where formid = old.id) then
		raise exception '单据%仍有明细,不可删除', old.formno;
	end if;
	return old;
end $$;

create trigger production_receivecommitments_delete before delete on production_receivecommitments
	for each row execute function production_receivecommitments_delete();

-- ================================================================ pipeline quantities (dbo.* functions)
-- Jobs of a company: through the company of their form-number prefix.
-- Open sales quantity: checked orders of the company, ordered - shipped + returned (checked
-- shipments and returns). ShowUnShipped lists the same lines.
create function getunshippedqty(p_companyid int, p_materialid int) returns numeric language sql stable as $$
	select coalesce(sum(a.quantity - coalesce(f.shippedqty, 0) + coalesce(g.returnedqty, 0)), 0)::numeric(18,4)
	from sale_orderdetails a
	join sale_orders b on a.formid = b.id
	join sale_formnoprefixes c on b.formtype = c.id
	left join (select x.orderdetailid, sum(x.shipqty) as shippedqty from sale_shipmentdetails x
		join sale_shipments y on x.formid = y.id where y.checked group by x.orderdetailid) f on a.id = f.orderdetailid
	left join (select x.orderdetailid, sum(x.quantity) as returnedqty from sale_returndetails x
		join sale_returns y on x.formid = y.id where y.checked group by x.orderdetailid) g on a.id = g.orderdetailid
	where b.checked and a.materialid = p_materialid and c.companyid = p_companyid
$$;

-- Material still to issue: the component requirement (MRP rows below a root) of the checked, open
-- jobs of the company, less what was issued to and plus what came back from their process lines.
create function getundrawedqty(p_companyid int, p_materialid int) returns numeric language sql stable as $$
	with jobs as (
		select j.id from production_jobforms j join production_formnoprefixes p on j.formtype = p.id
		where j.checked and not j.closed and p.companyid = p_companyid
	), items as (
		select pd.id from production_processformdetails pd
		join production_jobformdetails jf on pd.jobdetailid = jf.id
		join production_jobmrps jm on jf.jobmrpid = jm.id
		where jm.jobid in (select id from jobs)
	)
	select (coalesce((select sum(quantity) from production_jobmrps
			where parentid <> 0 and materialid = p_materialid and jobid in (select id from jobs)), 0)
		- coalesce((select sum(quantity) from stock_batchmaterialrequisitiondetails
			where materialid = p_materialid and processitemid in (select id from items)), 0)
		+ coalesce((select sum(quantity) from stock_batchmaterialreturndetails
			where materialid = p_materialid and processitemid in (select id from items)), 0))::numeric(18,4)
$$;

-- Work in progress: the make quantity of the material in the checked, open jobs of the company,
-- less the workshop deliveries of their process lines.
create function getunmanufacturedqty(p_companyid int, p_materialid int) returns numeric language sql stable as $$
	with jobs as (
		select j.id from production_jobforms j join production_formnoprefixes p on j.formtype = p.id
		where j.checked and not j.closed and p.companyid = p_companyid
	)
	select (coalesce((select sum(manufactureqty) from production_jobmrps
			where materialid = p_materialid and jobid in (select id from jobs)), 0)
		- coalesce((select sum(d.quantity) from stock_workshopdeliverydetails d
			join production_processformdetails pd on d.processitemid = pd.id
			join production_jobformdetails jf on pd.jobdetailid = jf.id
			join production_jobmrps jm on jf.jobmrpid = jm.id
			where d.materialid = p_materialid and jm.jobid in (select id from jobs)), 0))::numeric(18,4)
$$;

-- Open purchase: requisition lines of the company not yet received, in stock units (x ptos).
create function getunpurchasedqty(p_companyid int, p_materialid int) returns numeric language sql stable as $$
	select coalesce(sum((d.quantity - d.receivedqty) * coalesce(nullif(m.ptos, 0), 1)), 0)::numeric(18,4)
	from purchase_requestformdetails d
	join purchase_requestforms f on d.formid = f.id
	join purchase_formnoprefixes p on f.formtype = p.id
	left join pbom_materials m on d.materialid = m.id
	where d.materialid = p_materialid and p.companyid = p_companyid and d.quantity > d.receivedqty
$$;

-- Net quantity: balance + open purchase + work in progress - open sales - still to issue.
create function getnetqty(p_companyid int, p_materialid int) returns numeric language sql stable as $$
	select (coalesce((select balance from stock_stockbalances where materialid = p_materialid and companyid = p_companyid), 0)
		+ getunpurchasedqty(p_companyid, p_materialid) + getunmanufacturedqty(p_companyid, p_materialid)
		- getunshippedqty(p_companyid, p_materialid) - getundrawedqty(p_companyid, p_materialid))::numeric(18,4)
$$;

-- ================================================================ procedures
-- Next form number of a prefix row: its prefix text and its running number plus one, six digits
-- ("GD000001"), skipped on while the document table already holds it.
create function nextformno(p_prefixtable text, p_prefixid int, p_formtable text) returns varchar language plpgsql as $$
declare
	v_prefix varchar;
	v_no int;
	v_formno varchar;
	v_taken boolean := true;
begin
	while v_taken loop
		execute format('update %I set currentno = currentno + 1 where id = $1 returning formnoprefix, currentno', p_prefixtable)
			into v_prefix, v_no using p_prefixid;
		if v_no is null then
			raise exception '单据头码%不存在', p_prefixid;
		end if;
		v_formno := coalesce(v_prefix, '') || lpad(v_no::text, 6, '0');
		execute format('select exists(select 1 from %I where formno = $1)', p_formtable) into v_taken using v_formno;
	end loop;
	return v_formno;
end $$;

-- execute InsertJobForm formtype,'formdate','manufacturedate','deliverydate',workcenterid,storehouseid,userid,'description'
create function insertjobform(p_formtype int, p_formdate timestamp, p_manufacturedate timestamp, p_deliverydate timestamp,
	p_workcenterid int, p_storehouseid int, p_userid int, p_description text) returns int language plpgsql as $$
declare
	v_id int;
begin
	insert into production_jobforms(formno, formdate, formtype, manufacturedate, deliverydate, workcenterid, storehouseid, creator, description)
	values (nextformno('production_formnoprefixes', p_formtype, 'production_jobforms'), p_formdate, p_formtype, p_manufacturedate,
		p_deliverydate, p_workcenterid, p_storehouseid, p_userid, p_description)
	returning id into v_id;
	return v_id;
end $$;

-- execute insertprocessform formtype,'formdate',workcenterid,userid,'description'
create function insertprocessform(p_formtype int, p_formdate timestamp, p_workcenterid int, p_userid int, p_description text)
	returns int language plpgsql as $$
declare
	v_id int;
begin
	insert into production_processforms(formno, formdate, formtype, workcenterid, creator, description)
	values (nextformno('production_formnoprefixes', p_formtype, 'production_processforms'), p_formdate, p_formtype,
		p_workcenterid, p_userid, p_description)
	returning id into v_id;
	return v_id;
end $$;

-- execute insertfinishingform formtype,'formdate',workcenterid,userid,'description' (FinishingForm)
create function insertfinishingform(p_formtype int, p_formdate timestamp, p_workcenterid int, p_userid int, p_description text)
	returns int language plpgsql as $$
declare
	v_id int;
begin
	insert into production_finishingforms(formno, formdate, formtype, workcenterid, creator, description)
	values (nextformno('production_formnoprefixes', p_formtype, 'production_finishingforms'), p_formdate, p_formtype,
		p_workcenterid, p_userid, p_description)
	returning id into v_id;
	return v_id;
end $$;

-- execute insertCommissionForm formtype,'formdate',processor,currency,paymentmethodid,userid,'description'
create function insertcommissionform(p_formtype int, p_formdate timestamp, p_processor int, p_currency int,
	p_paymentmethodid int, p_userid int, p_description text) returns int language plpgsql as $$
declare
	v_id int;
begin
	insert into production_commissionforms(formno, formdate, formtype, processor, currency, paymentmethodid, creator, description)
	values (nextformno('production_formnoprefixes', p_formtype, 'production_commissionforms'), p_formdate, p_formtype,
		p_processor, p_currency, p_paymentmethodid, p_userid, p_description)
	returning id into v_id;
	return v_id;
end $$;

-- execute InsertReceiveCommitment formtype,'formdate',processor,stockstaff,storehouse,userid,'description'
create function insertreceivecommitment(p_formtype int, p_formdate timestamp, p_processor int, p_stockstaff int,
	p_storehouseid int, p_userid int, p_description text) returns int language plpgsql as $$
declare
	v_id int;
begin
	insert into production_receivecommitments(formno, formdate, formtype, processor, storehouseid, stockstaff, ac, creator, description)
	values (nextformno('stock_formnoprefixes', p_formtype, 'production_receivecommitments'), p_formdate, p_formtype,
		p_processor, p_storehouseid, p_stockstaff, true, p_userid, p_description)
	returning id into v_id;
	return v_id;
end $$;

-- execute InsertReturnCommitment formtype,'formdate',processor,storehouse,stockstaff,userid,'description'
create function insertreturncommitment(p_formtype int, p_formdate timestamp, p_processor int, p_storehouseid int,
	p_stockstaff int, p_userid int, p_description text) returns int language plpgsql as $$
declare
	v_id int;
begin
	insert into production_receivecommitments(formno, formdate, formtype, processor, storehouseid, stockstaff, ac, creator, description)
	values (nextformno('stock_formnoprefixes', p_formtype, 'production_receivecommitments'), p_formdate, p_formtype,
		p_processor, p_storehouseid, p_stockstaff, false, p_userid, p_description)
	returning id into v_id;
	return v_id;
end $$;

-- execute InsertRequestForm 'formdate',formtype,organization,'requester','requireddate',userid,'description'
create function insertrequestform(p_formdate timestamp, p_formtype int, p_organization int, p_requester text,
	p_requireddate timestamp, p_userid int, p_description text) returns int language plpgsql as $$
declare
	v_id int;
begin
	insert into purchase_requestforms(formno, formdate, formtype, organization, requester, requireddate, creator, description)
	values (nextformno('purchase_formnoprefixes', p_formtype, 'purchase_requestforms'), p_formdate, p_formtype,
		p_organization, p_requester, p_requireddate, p_userid, p_description)
	returning id into v_id;
	return v_id;
end $$;

-- execute generatemrp companyid,jobid,usestock,alllevels
-- Explodes the approved BOM (pbom_boms checked, of the company) of every leaf MRP row of the job
-- that has a quantity to make: one level, or level after level until no such leaf is left. A
-- child's gross quantity is the parent's make quantity * dosage / radix * (1 + lossrate / 100), the
-- loss rate being a percentage, and its unit the material's stock unit; it is made when it has an
-- approved BOM itself, else bought. With
-- usestock 1 the part covered by the stock balance not yet taken by other rows of the job for that
-- material (quantity - make - buy) is neither made nor bought. Returns the rows added.
create function generatemrp(p_companyid int, p_jobid int, p_usestock int, p_alllevels int) returns int language plpgsql as $$
declare
	r record;
	c record;
	v_level int := 0;
	v_added int := 0;
	v_pass int;
	v_qty numeric;
	v_net numeric;
	v_free numeric;
	v_bomid int;
begin
	loop
		v_pass := 0;
		v_level := v_level + 1;
		for r in
			select a.* from production_jobmrps a
			where a.jobid = p_jobid and a.manufactureqty > 0
				and not exists (select 1 from production_jobmrps x where x.parentid = a.id)
			order by a.fullpath
		loop
			select min(id) into v_bomid from pbom_boms where materialid = r.materialid and companyid = p_companyid and checked;
			continue when v_bomid is null;
			for c in
				select d.materialid, d.dosage, d.radix, d.lossrate, m.stockunit,
					exists (select 1 from pbom_boms b where b.materialid = d.materialid and b.companyid = p_companyid and b.checked) as hasbom
				from pbom_bomdetails d left join pbom_materials m on d.materialid = m.id
				where d.bomid = v_bomid order by d.sno, d.id
			loop
				v_qty := round(r.manufactureqty * c.dosage / coalesce(nullif(c.radix, 0), 1) * (1 + c.lossrate / 100), 4);
				v_net := v_qty;
				if p_usestock = 1 then
					select coalesce((select balance from stock_stockbalances where materialid = c.materialid and companyid = p_companyid), 0)
						- coalesce((select sum(quantity - manufactureqty - purchaseqty) from production_jobmrps
							where jobid = p_jobid and materialid = c.materialid), 0)
						into v_free;
					v_net := greatest(v_qty - greatest(v_free, 0), 0);
				end if;
				insert into production_jobmrps(jobid, jobdetailid, parentid, materialid, quantity, unit, dosage, lossrate, radix,
					manufactureqty, purchaseqty)
				values (p_jobid, r.jobdetailid, r.id, c.materialid, v_qty, c.stockunit, c.dosage, c.lossrate, c.radix,
					case when c.hasbom then v_net else 0 end, case when c.hasbom then 0 else v_net end);
				v_pass := v_pass + 1;
			end loop;
		end loop;
		v_added := v_added + v_pass;
		exit when p_alllevels <> 1 or v_pass = 0 or v_level >= 20;
	end loop;
	return v_added;
end $$;

-- execute ordermra 'deliveryfrom','deliveryto','orderfrom','orderto',usestock
-- Per material of the open lines (ordered - shipped + returned > 0) of checked sales orders whose
-- delivery date and order date fall in both ranges (whole days), over all companies:
-- requiredqty the open quantity of those lines; stockbalance the balance (0 without usestock);
-- the pipeline quantities of the functions above; netqty = stockbalance + purchasing +
-- manufacturing - undrawn - (unshipped - required), the supply left for these lines;
-- netrequirement = required - netqty when positive. OrderMRA reads the columns by position.
create function ordermra(p_deliveryfrom timestamp, p_deliveryto timestamp, p_orderfrom timestamp, p_orderto timestamp, p_usestock int)
	returns table(materialid int, materialno varchar, materialname varchar, requiredqty numeric, stockbalance numeric,
		safestock numeric, purchasingqty numeric, manufacturingqty numeric, unshippedqty numeric, undrawqty numeric,
		netqty numeric, netrequirement numeric)
	language sql stable as $$
	with lines as (
		select a.materialid, a.quantity - coalesce(f.shippedqty, 0) + coalesce(g.returnedqty, 0) as openqty
		from sale_orderdetails a
		join sale_orders b on a.formid = b.id
		left join (select x.orderdetailid, sum(x.shipqty) as shippedqty from sale_shipmentdetails x
			join sale_shipments y on x.formid = y.id where y.checked group by x.orderdetailid) f on a.id = f.orderdetailid
		left join (select x.orderdetailid, sum(x.quantity) as returnedqty from sale_returndetails x
			join sale_returns y on x.formid = y.id where y.checked group by x.orderdetailid) g on a.id = g.orderdetailid
		where b.checked
			and a.deliverydate >= p_deliveryfrom and a.deliverydate < p_deliveryto + interval '1 day'
			and b.formdate >= p_orderfrom and b.formdate < p_orderto + interval '1 day'
	), req as (
		select l.materialid, sum(l.openqty) as requiredqty from lines l where l.openqty > 0 group by l.materialid
	), figures as (
		select q.materialid, q.requiredqty,
			case when p_usestock = 1 then coalesce((select sum(s.balance) from stock_stockbalances s where s.materialid = q.materialid), 0) else 0 end as stockbalance,
			coalesce(sum(getunpurchasedqty(c.id, q.materialid)), 0) as purchasingqty,
			coalesce(sum(getunmanufacturedqty(c.id, q.materialid)), 0) as manufacturingqty,
			coalesce(sum(getunshippedqty(c.id, q.materialid)), 0) as unshippedqty,
			coalesce(sum(getundrawedqty(c.id, q.materialid)), 0) as undrawqty
		from req q left join companystructure c on c.companytag
		group by q.materialid, q.requiredqty
	)
	select f.materialid, m.materialno, m.materialname, f.requiredqty::numeric(18,4), f.stockbalance::numeric(18,4), m.safestocks,
		f.purchasingqty::numeric(18,4), f.manufacturingqty::numeric(18,4), f.unshippedqty::numeric(18,4), f.undrawqty::numeric(18,4),
		f.netqty::numeric(18,4), greatest(f.requiredqty - f.netqty, 0)::numeric(18,4)
	from (select *, stockbalance + purchasingqty + manufacturingqty - undrawqty - (unshippedqty - requiredqty) as netqty from figures) f
	left join pbom_materials m on f.materialid = m.id
	order by m.materialno
$$;

-- ================================================================ views
create view account_reasoncodes_view as
select id, reasoncode, reason from account_reasoncodes;

create view sale_orderdetails_view as
select a.id, b.formno, b.formdate, cu.shortname as customername, m.materialno, m.materialname, m.standard, a.quantity,
	a.deliverydate, a.materialid, a.formid, b.checked, p.companyid
from sale_orderdetails a
join sale_orders b on a.formid = b.id
left join sale_formnoprefixes p on b.formtype = p.id
left join basedata_customers cu on b.customerid = cu.id
left join pbom_materials m on a.materialid = m.id;

create view production_workcenters_view as
select a.id, a.centerno, a.centername, a.iskeycenter, c.organization, a.description, a.companyid
from production_workcenters a left join companystructure c on a.companyid = c.id;

create view production_formnoprefixes_view as
select a.id, a.formtype,
	case a.formtype when 'A' then '工作单' when 'B' then '加工单' when 'C' then '完工单' when 'D' then '加工取消单'
		when 'E' then '委外加工单' when 'F' then '重工单' end as typename,
	a.formname, a.formnoprefix, c.organization, a.description, a.companyid
from production_formnoprefixes a left join companystructure c on a.companyid = c.id;

create view production_commissionprices_view as
select a.id, m.materialno, m.materialname, m.standard, cc.colorname, sc.stuffname, s.supplierno, s.shortname as suppliername,
	w.wpno, w.wpname, a.price, cu.currencycode, u.unitcode as pricingunit, a.description,
	a.materialid, a.processor, a.wpid, a.currency
from production_commissionprices a
left join pbom_materials m on a.materialid = m.id
left join basedata_colorcodes cc on m.colorid = cc.id
left join basedata_stuffcodes sc on m.stuffid = sc.id
left join basedata_suppliers s on a.processor = s.id
left join engineering_workingprocedures w on a.wpid = w.id
left join basedata_currencies cu on a.currency = cu.id
left join basedata_metricunits u on a.pricingunit = u.id;

create view production_jobforms_view as
select a.id, a.formno, a.formdate, a.manufacturedate, a.deliverydate, w.centername, s.storehousename, a.checked, a.closed,
	a.description, a.workcenterid, p.companyid
from production_jobforms a
left join production_workcenters w on a.workcenterid = w.id
left join basedata_storehouses s on a.storehouseid = s.id
left join production_formnoprefixes p on a.formtype = p.id;

create view production_jobdetails_view as
select a.id, a.jobid, a.sno, m.materialno, m.materialname, m.standard, u.unitcode, a.quantity, a.deliverydate,
	o.formno as orderno, a.materialid
from production_jobdetails a
left join pbom_materials m on a.materialid = m.id
left join basedata_metricunits u on m.stockunit = u.id
left join sale_orderdetails od on a.orderdetailid = od.id
left join sale_orders o on od.formid = o.id;

-- Manufacturing steps of checked, open jobs, with what process and subcontract orders took.
create view production_jobformdetails_view as
select a.id, c.formno, m.materialno, m.materialname, cc.colorname, sc.stuffname, w.wpname, a.quantity, a.manufactureqty,
	coalesce(p.qty, 0)::numeric(18,4) as processedqty, a.commissionqty, coalesce(q.qty, 0)::numeric(18,4) as commissionedqty, a.deliverydate,
	b.materialid, a.wpid, c.workcenterid, b.jobid, a.jobmrpid
from production_jobformdetails a
join production_jobmrps b on a.jobmrpid = b.id
join production_jobforms c on b.jobid = c.id
left join pbom_materials m on b.materialid = m.id
left join basedata_colorcodes cc on m.colorid = cc.id
left join basedata_stuffcodes sc on m.stuffid = sc.id
left join engineering_workingprocedures w on a.wpid = w.id
left join (select jobdetailid, sum(quantity) as qty from production_processformdetails group by jobdetailid) p on p.jobdetailid = a.id
left join (select jobdetailid, sum(quantity) as qty from production_commissionformdetails group by jobdetailid) q on q.jobdetailid = a.id
where c.checked and not c.closed;

create view production_processforms_view as
select a.id, a.formno, a.formdate, w.centername, a.checked, a.description, a.workcenterid
from production_processforms a left join production_workcenters w on a.workcenterid = w.id;

-- Process-order lines with their finished quantity (finishing orders); no process-cancel
-- document exists in this module, so canceledqty is 0.
create view production_processformdetails_view as
select a.id, a.formid, a.sno, f.formno as jobno, h.formno, h.formdate, wc.centername, w.wpname, m.materialno, m.materialname,
	a.quantity, coalesce(fin.qty, 0)::numeric(18,4) as finishedqty, 0::numeric(18,4) as canceledqty, a.begindate, a.finishdate,
	h.checked, h.workcenterid, a.jobdetailid
from production_processformdetails a
join production_processforms h on a.formid = h.id
left join production_workcenters wc on h.workcenterid = wc.id
left join production_jobformdetails b on a.jobdetailid = b.id
left join production_jobmrps c on b.jobmrpid = c.id
left join production_jobforms f on c.jobid = f.id
left join pbom_materials m on c.materialid = m.id
left join engineering_workingprocedures w on b.wpid = w.id
left join (select processformdetailid, sum(quantity) as qty from production_finishingformdetails group by processformdetailid) fin
	on fin.processformdetailid = a.id;

create view production_finishingforms_view as
select a.id, a.formno, a.formdate, w.centername, a.checked, a.description, a.workcenterid
from production_finishingforms a left join production_workcenters w on a.workcenterid = w.id;

create view production_finishingformdetails_view as
select a.id, a.formid, a.sno, h.formno, h.formdate, wc.centername, p.formno as processformno, p.jobno, p.wpname,
	p.materialno, p.materialname, p.quantity as processqty, a.quantity, a.processformdetailid, h.checked
from production_finishingformdetails a
join production_finishingforms h on a.formid = h.id
left join production_workcenters wc on h.workcenterid = wc.id
left join production_processformdetails_view p on a.processformdetailid = p.id;

create view production_commissionforms_view as
select a.id, a.formno, a.formdate, s.supplierno, s.shortname as suppliername, cu.currencycode, pm.methodname, a.checked,
	a.description, a.processor
from production_commissionforms a
left join basedata_suppliers s on a.processor = s.id
left join basedata_currencies cu on a.currency = cu.id
left join basedata_paymentmethods pm on a.paymentmethodid = pm.id;

create view production_commissionformdetails_view as
select a.id, a.formid, a.sno, h.formno, h.formdate, s.shortname as suppliername, j.formno as jobno, m.materialno, m.materialname,
	w.wpname, a.quantity, a.price, a.pricingqty, u.unitcode as pricingunit, round(a.price * a.pricingqty, 2) as amount,
	a.drawdate, h.checked, h.processor, a.jobdetailid
from production_commissionformdetails a
join production_commissionforms h on a.formid = h.id
left join basedata_suppliers s on h.processor = s.id
left join production_jobformdetails b on a.jobdetailid = b.id
left join production_jobmrps c on b.jobmrpid = c.id
left join production_jobforms j on c.jobid = j.id
left join pbom_materials m on c.materialid = m.id
left join engineering_workingprocedures w on b.wpid = w.id
left join basedata_metricunits u on a.pricingunit = u.id;

-- Lines of checked subcontract orders with what receipts (ac) and returns (not ac) took.
create view production_commissiondetails_view as
select a.id, h.formno, m.materialno, m.materialname, w.wpname, a.quantity, a.pricingqty, u.unitcode as pricingunit,
	coalesce(r.recqty, 0)::numeric(18,4) as recqty, coalesce(r.recpricingqty, 0)::numeric(18,4) as recpricingqty,
	coalesce(r.retqty, 0)::numeric(18,4) as retqty, coalesce(r.retpricingqty, 0)::numeric(18,4) as retpricingqty,
	h.processor, h.currency, a.formid, a.jobdetailid
from production_commissionformdetails a
join production_commissionforms h on a.formid = h.id
left join production_jobformdetails b on a.jobdetailid = b.id
left join production_jobmrps c on b.jobmrpid = c.id
left join pbom_materials m on c.materialid = m.id
left join engineering_workingprocedures w on b.wpid = w.id
left join basedata_metricunits u on a.pricingunit = u.id
left join (select l.commissiondetailid,
		sum(l.quantity) filter (where k.ac) as recqty, sum(l.pricingqty) filter (where k.ac) as recpricingqty,
		sum(l.quantity) filter (where not k.ac) as retqty, sum(l.pricingqty) filter (where not k.ac) as retpricingqty
	from production_receivecommitmentdetails l join production_receivecommitments k on l.formid = k.id
	group by l.commissiondetailid) r on r.commissiondetailid = a.id
where h.checked;

create view production_commissionreceiptdetails_view as
select d.id, d.formid, d.sno, h.formno as commissionno, m.materialno, m.materialname, a.quantity as commissionqty,
	a.pricingqty as commissionpricingqty, u.unitcode as pricingunit, d.quantity, d.pricingqty, rc.reasoncode,
	d.commissiondetailid, d.reasoncodeid, w.wpname
from production_receivecommitmentdetails d
left join production_commissionformdetails a on d.commissiondetailid = a.id
left join production_commissionforms h on a.formid = h.id
left join production_jobformdetails b on a.jobdetailid = b.id
left join production_jobmrps c on b.jobmrpid = c.id
left join pbom_materials m on c.materialid = m.id
left join engineering_workingprocedures w on b.wpid = w.id
left join basedata_metricunits u on a.pricingunit = u.id
left join account_reasoncodes rc on d.reasoncodeid = rc.id;

create view production_commissionreturns_view as
select a.id, a.formno, a.formdate, s.supplierno, s.shortname as suppliername, sh.storehousename, st.staffname, a.checked,
	a.description, a.processor
from production_receivecommitments a
left join basedata_suppliers s on a.processor = s.id
left join basedata_storehouses sh on a.storehouseid = sh.id
left join stock_staffs st on a.stockstaff = st.id
where not a.ac;

create view production_commissionreturndetails_view as
select d.id, d.formid, h.formno, h.formdate, s.shortname as suppliername, d.commissionno, d.wpname, d.materialno,
	d.materialname, d.quantity, d.pricingqty, d.pricingunit, d.reasoncode, h.checked, h.processor
from production_commissionreceiptdetails_view d
join production_receivecommitments h on d.formid = h.id
left join basedata_suppliers s on h.processor = s.id
where not h.ac;

-- ================================================================ metadata of the object ids
-- pg_temp.sys_object(id, name, tablename, view, orderclause, masterfield, columns): columns is
-- "fieldname:caption:width,..." in sno order; the select clause is made from the same list.
create function pg_temp.sys_object(p_id int, p_name text, p_table text, p_view text, p_order text, p_master text, p_columns text)
	returns void language plpgsql as $$
declare
	v_cols text[] := string_to_array(p_columns, ',');
	v_part text[];
	v_list text := '';
	i int;
begin
	for i in 1 .. array_length(v_cols, 1) loop
		v_part := string_to_array(v_cols[i], ':');
		insert into sys_objectcolumns(objectid, sno, fieldname, caption, gridcolumnwidth)
		values (p_id, i, v_part[1], v_part[2], v_part[3]::int);
		-- The query screens (objects with no table) show the select's own column names, so
		-- their visible columns are named by their captions.
		v_list := v_list || case when i > 1 then ',' else '' end || v_part[1]
			|| case when p_table is null and v_part[3] <> '0' then ' as "' || v_part[2] || '"' else '' end;
	end loop;
	insert into sys_objects(id, name, tablename, selectclause, orderclause, masterfield)
	values (p_id, p_name, p_table, 'select ' || v_list || ' from ' || p_view, p_order, p_master);
end $$;

do $$ begin
	perform pg_temp.sys_object(7001, '工作单', 'production_jobforms', 'production_jobforms_view', 'formno', null,
		'id::0,formno:工作单号:100,formdate:单据日期:90,manufacturedate:开工日期:90,deliverydate:交货日期:90,centername:工作中心:120,'
		|| 'storehousename:预入仓库:100,checked:已审核:60,closed:已结案:60,description:备注:200');
	perform pg_temp.sys_object(7002, '工作单明细', 'production_jobdetails', 'production_jobdetails_view', 'sno', 'jobid',
		'id::0,jobid::0,sno:序号:50,materialno:物料编号:100,materialname:物料名称:150,standard:规格:120,unitcode:单位:60,'
		|| 'quantity:数量:80,deliverydate:交货日期:90,orderno:订单号:100');
	perform pg_temp.sys_object(7003, '单据头码', 'production_formnoprefixes', 'production_formnoprefixes_view', 'formnoprefix', null,
		'id::0,formtype:单据类型代码:80,typename:单据类型:100,formname:单据名称:120,formnoprefix:单据头码:100,organization:公司:150,description:备注:200');
	perform pg_temp.sys_object(7011, '加工单', 'production_processforms', 'production_processforms_view', 'formno', null,
		'id::0,formno:加工单号:100,formdate:单据日期:90,centername:工作中心:120,checked:已审核:60,description:备注:200');
	perform pg_temp.sys_object(7012, '加工单明细', 'production_processformdetails', 'production_processformdetails_view', 'sno', 'formid',
		'id::0,formid::0,sno:序号:50,jobno:工作单号:100,materialno:物料编号:100,materialname:物料名称:150,wpname:工序:100,'
		|| 'quantity:加工数量:80,begindate:开工日期:90,finishdate:完工日期:90');
	perform pg_temp.sys_object(7013, '工作单制造明细', 'production_jobformdetails', 'production_jobformdetails_view', 'formno', null,
		'id::0,formno:工作单号:100,materialno:物料编号:100,materialname:物料名称:150,colorname:颜色:60,stuffname:材质:60,wpname:工序:100,'
		|| 'quantity:数量:70,manufactureqty:自制数量:70,processedqty:已加工数量:80,commissionqty:委外数量:70,commissionedqty:已委外数量:80,'
		|| 'deliverydate:交货日期:90,materialid::0,wpid::0,workcenterid::0');
	perform pg_temp.sys_object(7021, '完工单', 'production_finishingforms', 'production_finishingforms_view', 'formno', null,
		'id::0,formno:完工单号:100,formdate:完工日期:90,centername:工作中心:120,checked:已审核:60,description:备注:200');
	perform pg_temp.sys_object(7022, '完工单明细', 'production_finishingformdetails', 'production_finishingformdetails_view', 'sno', 'formid',
		'id::0,formid::0,sno:序号:50,processformno:加工单号:100,jobno:工作单号:100,materialno:物料编号:100,materialname:物料名称:150,'
		|| 'wpname:工序:100,processqty:加工数量:80,quantity:完工数量:80');
	perform pg_temp.sys_object(7043, '委外加工明细', 'production_commissionformdetails', 'production_commissiondetails_view', 'formno', null,
		'id::0,formno:委外单号:100,materialno:物料编号:100,materialname:物料名称:150,wpname:工序:100,quantity:委外数量:70,'
		|| 'pricingqty:计价数量:70,pricingunit:计价单位:60,recqty:已收数量:70,recpricingqty:已收计价数量:80,retqty:已退数量:70,'
		|| 'retpricingqty:已退计价数量:80,processor::0');
	perform pg_temp.sys_object(7051, '委外退料单', 'production_receivecommitments', 'production_commissionreturns_view', 'formno', null,
		'id::0,formno:退料单号:100,formdate:退料日期:90,supplierno:厂商编号:80,suppliername:厂商名称:120,storehousename:仓库:100,'
		|| 'staffname:仓管员:80,checked:已审核:60,description:备注:200');
	perform pg_temp.sys_object(7052, '委外退料单明细', 'production_receivecommitmentdetails', 'production_commissionreceiptdetails_view', 'sno', 'formid',
		'id::0,formid::0,sno:序号:50,commissionno:委外单号:100,materialno:物料编号:100,materialname:物料名称:150,quantity:退料数量:70,'
		|| 'pricingqty:计价数量:70,pricingunit:计价单位:60,reasoncode:原因:80');
	perform pg_temp.sys_object(7061, '委外加工单', 'production_commissionforms', 'production_commissionforms_view', 'formno', null,
		'id::0,formno:委外单号:100,formdate:单据日期:90,supplierno:厂商编号:80,suppliername:厂商名称:120,currencycode:币别:60,'
		|| 'methodname:付款方式:100,checked:已审核:60,description:备注:200');
	perform pg_temp.sys_object(7062, '委外加工单明细', 'production_commissionformdetails', 'production_commissionformdetails_view', 'sno', 'formid',
		'id::0,formid::0,sno:序号:50,jobno:工作单号:100,materialno:物料编号:100,materialname:物料名称:150,wpname:工序:100,'
		|| 'quantity:委外数量:70,price:单价:70,pricingqty:计价数量:70,pricingunit:计价单位:60,drawdate:交货日期:90');
	perform pg_temp.sys_object(7901, '工作中心', 'production_workcenters', 'production_workcenters_view', 'centerno', null,
		'id::0,centerno:中心编号:100,centername:中心名称:150,iskeycenter:关键中心:70,organization:公司:150,description:备注:200');
	perform pg_temp.sys_object(7902, '委外单价', 'production_commissionprices', 'production_commissionprices_view', 'materialno', null,
		'id::0,materialno:物料编号:100,materialname:物料名称:150,standard:规格:100,supplierno:厂商编号:80,suppliername:厂商名称:120,'
		|| 'wpno:工序编号:70,wpname:工序名称:100,price:单价:70,currencycode:币别:60,pricingunit:计价单位:60,description:备注:150');
	perform pg_temp.sys_object(7906, '加工明细查询', null, 'production_processformdetails_view', 'formno,sno', null,
		'id::0,jobno:工作单号:100,formno:加工单号:100,formdate:单据日期:90,centername:工作中心:100,wpname:工序:100,materialno:物料编号:100,'
		|| 'materialname:物料名称:150,quantity:加工数量:70,finishedqty:完工数量:70,canceledqty:取消数量:70,begindate:开工日期:90,finishdate:完工日期:90');
	perform pg_temp.sys_object(7907, '完工单明细查询', null, 'production_finishingformdetails_view', 'formno,sno', null,
		'id::0,jobno:工作单号:100,formno:完工单号:100,formdate:完工日期:90,centername:工作中心:100,processformno:加工单号:100,'
		|| 'wpname:工序:100,materialno:物料编号:100,materialname:物料名称:150,processqty:加工数量:70,quantity:完工数量:70');
	perform pg_temp.sys_object(7908, '委外明细查询', null, 'production_commissionformdetails_view', 'formno,sno', null,
		'id::0,jobno:工作单号:100,formno:委外单号:100,formdate:委外日期:90,suppliername:厂商名称:120,wpname:工序:100,materialno:物料编号:100,'
		|| 'materialname:物料名称:150,quantity:委外数量:70,price:单价:70,pricingqty:计价数量:70,pricingunit:计价单位:60,amount:金额:80,drawdate:交货日期:90');
	perform pg_temp.sys_object(7910, '委外退料明细查询', null, 'production_commissionreturndetails_view', 'formno', null,
		'id::0,commissionno:委外单号:100,formno:退料单号:100,formdate:退料日期:90,suppliername:厂商名称:120,wpname:工序:100,'
		|| 'materialno:物料编号:100,materialname:物料名称:150,quantity:退料数量:70,pricingqty:计价数量:70,pricingunit:计价单位:60,reasoncode:原因:80');
	perform pg_temp.sys_object(8036, '原因代码', 'account_reasoncodes', 'account_reasoncodes_view', 'reasoncode', null,
		'id::0,reasoncode:原因代码:100,reason:原因:200');
	perform pg_temp.sys_object(1001, '物料', 'pbom_materials', 'pbom_materials', 'materialno', null,
		'id::0,materialno:物料编号:100,materialname:物料名称:150,standard:规格:120');
	perform pg_temp.sys_object(1002, '供应商', 'basedata_suppliers', 'basedata_suppliers', 'supplierno', null,
		'id::0,supplierno:厂商编号:100,shortname:厂商简称:120,fullname:厂商全称:200');
	perform pg_temp.sys_object(1003, '工序', 'engineering_workingprocedures', 'engineering_workingprocedures', 'wpno', null,
		'id::0,wpno:工序编号:100,wpname:工序名称:150');
	perform pg_temp.sys_object(3012, '销售订单明细', 'sale_orderdetails', 'sale_orderdetails_view', 'formno', null,
		'id::0,formno:订单号:100,formdate:订单日期:90,customername:客户:120,materialno:物料编号:100,materialname:物料名称:150,'
		|| 'quantity:数量:70,deliverydate:交货日期:90');
end $$;
