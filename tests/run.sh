#!/bin/bash
# End-to-end test of both mail jobs. It starts from a fresh src/App_Data/EvreTix.db and mail/.
cd "$(dirname "$0")/.." || exit 1
rm -rf mail src/App_Data/EvreTix.db
make -s src/bin/EvreTix.dll src/App_Data/EvreTix.db || exit 1
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox mail & smtp=$!
fastcgi-mono-server4 /applications=/:$PWD/src /socket=tcp:127.0.0.1:9000 & mono=$!
nginx -p $PWD/ -c nginx.conf & web=$!
trap 'kill $smtp $mono $web 2>/dev/null; wait' EXIT
U=http://127.0.0.1:8080/QMail
DB=src/App_Data/EvreTix.db
for i in $(seq 60); do curl -sf -o /dev/null $U/MailTo.aspx && break; sleep 1; done
pass=0 fail=0
check() { if [ "$2" = 0 ]; then echo "PASS $1"; pass=$((pass + 1)); else echo "FAIL $1"; fail=$((fail + 1)); fi; }

page=$(curl -s $U/SubscribeMail.aspx)
vs=$(grep -o '__VIEWSTATE" value="[^"]*' <<< "$page" | cut -d'"' -f3)
ev=$(grep -o '__EVENTVALIDATION" value="[^"]*' <<< "$page" | cut -d'"' -f3)
out=$(curl -s $U/SubscribeMail.aspx --data-urlencode "__VIEWSTATE=$vs" --data-urlencode "__EVENTVALIDATION=$ev" --data-urlencode Button1=订阅 --data-urlencode email=Ann.Lee+news@Example.COM)
body=$(sed '1,/^\r\?$/d' $(grep -l 'To: Ann.Lee+news@Example.COM' mail/new/*) | base64 -d)
[[ $out == *邮件已成功发送* && $body == *"/QMail/MailTo.aspx?Mail=Ann.Lee%2bnews%40Example.COM"* && $body == *朋友* &&
    $(sqlite3 $DB "select Email, Postfix, State from MailManage") == "ann.lee+news@example.com|Example.COM|0" ]]
check "1 subscribe through Button1" $?

a=$(curl -s -e "http://127.0.0.1:8080/?q=it's" "$U/SubscribeMail.aspx?type=News" -d email=bob@example.org -d up=true)
b=$(curl -s "$U/SubscribeMail.aspx?type=News" -d email=bob@example.org -d up=true)
[[ $a == *成功发送*"href='http://127.0.0.1:8080/?q=it\u0027s'"* && $b == *已存在* && $(sqlite3 $DB "select SubscribeToType, count(*) from MailManage where Email='bob@example.org'") == "News|1" ]]
check "2 subscribe from another page, then the same again" $?

link=$(grep -o "http://[^']*" <<< "$body" | head -1)
a=$(curl -s "$link")
b=$(curl -s "$link")
[[ $a == *验证成功* && $b == *无需再次验证* && $(curl -s $U/MailTo.aspx) == *验证失败* &&
    $(sqlite3 $DB "select State from MailManage where Email='ann.lee+news@example.com'") == 1 ]]
check "3 confirm from the mail's link, again, and with no Mail" $?

kill $smtp; wait $smtp
out=$(curl -s $U/SubscribeMail.aspx -d email=cy@example.org -d up=true)
[[ $out == *邮件发送失败* && $(sqlite3 $DB "select count(*) from MailManage where Email='cy@example.org'") == 0 ]]
check "4 mail server stopped" $?

echo "$pass passed, $fail failed"
[ $fail = 0 ]
