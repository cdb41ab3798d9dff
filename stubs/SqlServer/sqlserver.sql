-- Stand-in for the SQL Server built-ins that the module's SQL uses and PostgreSQL lacks, defined in
-- PostgreSQL instead of rewritten by the stand-in client (SqlClient.cs). Run by db/start.sh before
-- schema.sql; it can be run again.

-- getdate(): the current local date and time, to the millisecond as SQL Server's datetime.
create or replace function getdate() returns timestamp language sql stable as
$$ select localtimestamp(3) $$;

-- space(n): n blanks.
create or replace function space(integer) returns text language sql immutable strict as
$$ select repeat(' ', $1) $$;

-- The operators below are made only when missing (not dropped and made again), so that views
-- of schema.sql that use them do not stop a second run.

-- + between strings: textcat is strict, so a null part makes the whole null as in SQL Server.
do $$ begin
	if to_regoperator('+(text,text)') is null then
		create operator + (leftarg = text, rightarg = text, function = textcat);
	end if;
end $$;

-- Bit columns are boolean: compared with 0/1, 1 meaning true.
create or replace function bit_eq(boolean, integer) returns boolean language sql immutable strict as
$$ select $1 = ($2 <> 0) $$;
create or replace function bit_eq(integer, boolean) returns boolean language sql immutable strict as
$$ select ($1 <> 0) = $2 $$;
create or replace function bit_ne(boolean, integer) returns boolean language sql immutable strict as
$$ select $1 <> ($2 <> 0) $$;
do $$ begin
	if to_regoperator('=(boolean,integer)') is null then
		create operator = (leftarg = boolean, rightarg = integer, function = bit_eq);
		create operator = (leftarg = integer, rightarg = boolean, function = bit_eq);
		create operator <> (leftarg = boolean, rightarg = integer, function = bit_ne);
	end if;
end $$;

-- checked=abs(checked-1): the bit as 0/1 minus an integer, and the integer result assigned back to
-- the boolean column through the built-in int4 to boolean cast, made an assignment cast (it is
-- explicit only in PostgreSQL); this also lets an insert or update write a bare 0/1 into a bit.
create or replace function bit_minus(boolean, integer) returns integer language sql immutable strict as
$$ select $1::integer - $2 $$;
do $$ begin
	if to_regoperator('-(boolean,integer)') is null then
		create operator - (leftarg = boolean, rightarg = integer, function = bit_minus);
	end if;
end $$;
update pg_cast set castcontext = 'a' where castsource = 'integer'::regtype and casttarget = 'boolean'::regtype;
