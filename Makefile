SRC := $(shell find src -name '*.cs')

src/bin/EvreTix.dll: $(SRC)
	mkdir -p src/bin
	mcs -target:library -out:$@ -r:System.Web -r:System.Configuration -r:System.Data -r:Mono.Data.Sqlite $(SRC)

src/App_Data/EvreTix.db:
	sqlite3 $@ < src/App_Data/schema.sql

run: src/bin/EvreTix.dll src/App_Data/EvreTix.db
	/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox mail & \
	fastcgi-mono-server4 /applications=/:$(CURDIR)/src /socket=tcp:127.0.0.1:9000 & \
	nginx -p $(CURDIR)/ -c nginx.conf & \
	wait

test:
	bash tests/run.sh

.PHONY: run test
