#!/bin/bash
# Starts WordInDOTNET (006) on a norsarel:// link the way 001/002 do. First it registers the PowerPoint
# stand-in (stubs/OfficeInterop) in Mono's registry as an installed Office: HKLM\SOFTWARE\Microsoft\Office\
# 15.0\Common\InstallRoot, Path = the exe's folder (machine store /etc/mono/registry, or $MONO_REGISTRY_PATH).
#   start.sh --register        only register the stand-in
#   start.sh LINKFILE          open an existing link file
#   start.sh                   log in as a seeded user, put FILE (default: a new demo.pptx) on the web
#                              stand-in (or take the file FILE_ID already there), write a link file for it
#                              as 002 does, then open it
# Env: WEB_URL (http://127.0.0.1:18080/cloudservice), LOGIN (zhangsan), PASSWORD (123456), FILE, FILE_ID,
#      NEED_LOCK (true), READ_ONLY (false), EXE (default: newest bin*/Debug/net48/WordInDOTNET.exe).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
exe="${EXE:-$(ls -t "$here"/bin*/Debug/net48/WordInDOTNET.exe 2>/dev/null | head -1)}"
[ -f "$exe" ] || { echo "WordInDOTNET.exe not found: build 006_WordInDOTNET first" >&2; exit 1; }
key="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/microsoft/office/15.0/common/installroot"
mkdir -p "$key"
printf '<values>\n<value name="Path"\ntype="string">%s</value>\n</values>\n' "$(dirname "$exe")" >"$key/values.xml"
[ "$1" = "--register" ] && exit 0

link="$1"
if [ -z "$link" ]; then
  url="${WEB_URL:-http://127.0.0.1:18080/cloudservice}"
  file="${FILE:-}"
  if [ -z "$file" ]; then
    file="$(mktemp -d)/demo.pptx"
    python3 -c "import zipfile,sys; zipfile.ZipFile(sys.argv[1],'w').writestr('[Content_Types].xml','<Types/>')" "$file"
  fi
  eval "$(python3 - "$url" "${LOGIN:-zhangsan}" "${PASSWORD:-123456}" "$file" <<'PY'
import sys, json, os, hashlib, uuid, urllib.request, urllib.parse as up
url, login, password, path = sys.argv[1:5]
call = lambda p, body=None, typ=None: json.load(urllib.request.urlopen(urllib.request.Request(
    url + p, body, {"Content-Type": typ} if typ else {})))
r = call("/userManage/login", up.urlencode({"userName": login, "password": password}).encode())
if not r["success"]: sys.exit("login: " + r["msg"])
u = r["data"]["userInfo"]
data, name, b = open(path, "rb").read(), os.path.basename(path), uuid.uuid4().hex
q = up.urlencode({"ownerId": u["userId"], "ownerType": 0, "parentId": "", "path": "system:root:normal", "fileName": name,
                  "size": len(data), "breakpos": 0, "hash": hashlib.md5(data).hexdigest(), "needReplace": "true",
                  "needCreateVersion": "true", "userId": u["userId"], "sessionId": u["sessionId"]})
body = (f'--{b}\r\nContent-Disposition: form-data; name="Filedata"; filename="{name}"\r\n'
        'Content-Type: application/octet-stream\r\n\r\n').encode() + data + f'\r\n--{b}--\r\n'.encode()
fid, auth = os.environ.get("FILE_ID"), up.urlencode({"userId": u["userId"], "sessionId": u["sessionId"]})
f = call(f"/personalcontrol/getFileInfo?fileId={fid}&{auth}") if fid else \
    call("/personalcontrol/uploadByBreakPos?" + q, body, "multipart/form-data; boundary=" + b)
if not f["success"]: sys.exit("file: " + f["msg"])
f = f["data"]
print(f"uid={u['userId']} sid={u['sessionId']} fid={f['id']} pid={f['parentId']} size={f['size']} own={f['ownerId']} "
      f"host={up.quote(url, safe='')} name={up.quote(up.quote(f['fileName'], safe=''), safe='')}")
PY
)"
  dir="$HOME/Norsarel/$uid/open/temp"
  mkdir -p "$dir"
  link="$dir/$(date +%Y%m%d%H%M%S%4N).properties"
  printf '%s' "host=$host&fileId=$fid&fileParentId=$pid&fileLength=$size&userId=$uid&sessionId=$sid&ownerId=$own&fileName=$name&ownerType=0&isVersionCompare=false&needLock=${NEED_LOCK:-true}&hasDownload=true&siteId=&siteManager=&sitePassWd=&readOnly=${READ_ONLY:-false}&shareId=&needDecode=true" >"$link"
  echo "link file: $link (file id $fid)"
fi
cd "$(dirname "$exe")"
exec mono "$exe" "norsarel://$link"
