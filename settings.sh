# Where the parts of the running site listen, for start.sh and test.sh. The SQL Server stand-in's
# port is the one in web/web.config's connection string.
PGPORT=5433
FCGIPORT=9001
SITEPORT=8080
# PostgreSQL behind the stand-in, for the stand-in itself and for the tests' checks.
PG="Host=127.0.0.1;Port=$PGPORT;Username=postgres;Database=yx"
