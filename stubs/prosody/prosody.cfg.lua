-- The XMPP server of the chat (Debian's prosody): loopback only, domain localhost, plain auth without TLS,
-- MUC at conference.localhost. start.sh runs it; its state lives in <repo>/.run/prosody/ (or $PROSODY_RUN).
local run = ENV_PROSODY_RUN or (debug.getinfo(1, "S").source:match("^@(.*)/[^/]*$") .. "/../../.run/prosody")
data_path = run .. "/data"
pidfile = run .. "/prosody.pid"
certificates = run
log = { info = run .. "/prosody.log" }
daemonize = false
run_as_root = ENV_PROSODY_AS_ROOT == "1" -- start.sh sets it when the prosody user cannot reach the repo
interfaces = { "127.0.0.1" }
c2s_ports = { 5222 }
modules_enabled = { "roster", "saslauth", "disco", "version", "ping", "posix", "offline", "register" }
modules_disabled = { "s2s" }
authentication = "internal_plain"
storage = "internal"
c2s_require_encryption = false
allow_unencrypted_plain_auth = true
-- the web stand-in registers its push account itself (loopback only)
allow_registration = true
-- rooms open at once and stay, as the client's room configuration asks (it may not send one: prosody lists status 201 before 110)
muc_room_locking = false
muc_room_default_persistent = true

VirtualHost "localhost"

Component "conference.localhost" "muc"
