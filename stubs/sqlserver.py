"""Stands in for SQL Server, which is not to be had here: speaks the part of TDS that
System.Data.SqlClient uses on 127.0.0.1:1433 and hands each statement to SQLite.
Usage: python3 stubs/sqlserver.py <database file> <schema file, used when the database file is missing>"""
import os, re, socketserver, sqlite3, struct, sys
from decimal import Decimal

DB, SCHEMA = sys.argv[1], sys.argv[2]
COLLATION = b'\x09\x04\xd0\x00\x34'

def text(s, fmt='B', unit=1): return struct.pack('<' + fmt, len(s) * unit) + s.encode('utf-16-le')
def done(status=0x10, cmd=0xC1, count=0): return struct.pack('<BHHQ', 0xFD, status, cmd, count)

class Reader:
    def __init__(self, data): self.data, self.pos = data, 0
    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]
    def int(self, fmt): return struct.unpack('<' + fmt, self.take(struct.calcsize(fmt)))[0]

    def value(self):  # an RPC parameter's type info and value
        kind = self.int('B')
        if kind == 0xE7:  # NVARCHAR up to 4000 characters
            self.take(7); n = self.int('H')
            return None if n == 0xFFFF else self.take(n).decode('utf-16-le')
        if kind == 0x26:  # INTN
            self.take(1); n = self.int('B')
            return int.from_bytes(self.take(n), 'little', signed=True) if n else None
        if kind in (0x6A, 0x6C):  # DECIMALN, NUMERICN
            self.take(2); scale, n = self.int('B'), self.int('B')
            if not n: return None
            sign = 1 if self.int('B') else -1
            return str(sign * Decimal(int.from_bytes(self.take(n - 1), 'little')).scaleb(-scale))
        raise ValueError('parameter type 0x%02X is not supported' % kind)

def statement(kind, data):
    r = Reader(data)
    r.pos = r.int('I')  # skips ALL_HEADERS
    if kind == 0x01: return r.data[r.pos:].decode('utf-16-le'), {}
    if r.take(4) != b'\xff\xff\x0a\x00': raise ValueError('only sp_executesql is supported')
    r.take(2)
    params = []
    while r.pos < len(data):
        name = r.take(r.int('B') * 2).decode('utf-16-le'); r.take(1)
        params.append((name.lstrip('@'), r.value()))
    return params[0][1], dict(params[2:])  # the statement, the declarations, the values

def result(cur):
    if cur.description is None: return done(cmd=0xC3, count=max(cur.rowcount, 0))
    out = struct.pack('<BH', 0x81, len(cur.description))
    for col in cur.description: out += struct.pack('<IHBH', 0, 1, 0xE7, 8000) + COLLATION + text(col[0])
    rows = cur.fetchall()
    for row in rows:
        out += b'\xD1'
        for v in row: out += b'\xff\xff' if v is None else text(str(v), 'H', 2)
    return out + done(count=len(rows))

class Handler(socketserver.BaseRequestHandler):
    def recv(self, n):
        data = b''
        while len(data) < n:
            part = self.request.recv(n - len(data))
            if not part: raise EOFError
            data += part
        return data

    def send(self, payload):
        for i in range(0, len(payload), 4000):
            part = payload[i:i + 4000]
            self.request.sendall(struct.pack('>BBHI', 0x04, i + 4000 >= len(payload), len(part) + 8, 0x100) + part)

    def handle(self):
        db = sqlite3.connect(DB, isolation_level=None)
        try:
            while True:
                data, status = b'', 0
                while not status & 1:
                    kind, status, length = struct.unpack('>BBH', self.recv(4)); self.recv(4)
                    data += self.recv(length - 8)
                if kind == 0x12:  # pre-login: VERSION and ENCRYPTION 2 (not supported)
                    self.send(b'\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff\x0f\x00\x00\x00\x00\x00\x02')
                elif kind == 0x10:  # login: LOGINACK, collation ENVCHANGE, DONE
                    ack = b'\x01\x74\x00\x00\x04' + text('sqlserver.py') + b'\x0f\x00\x00\x00'
                    self.send(struct.pack('<BH', 0xAD, len(ack)) + ack + b'\xe3\x08\x00\x07\x05' + COLLATION + b'\x00' + done(cmd=0))
                elif kind in (0x01, 0x03):
                    try:
                        sql, values = statement(kind, data)
                        sql = re.sub(r"\+\s*'", "||'", re.sub(r"'\s*\+", "'||", sql))  # T-SQL string + is SQLite's ||
                        self.send(result(db.execute(sql, values)))
                    except Exception as e:
                        body = struct.pack('<IBB', 50000, 1, 16) + text(str(e), 'H') + text('sqlserver.py') + text('') + struct.pack('<I', 1)
                        self.send(struct.pack('<BH', 0xAA, len(body)) + body + done(status=0x02))
        except EOFError:
            db.close()

if not os.path.exists(DB):
    with sqlite3.connect(DB) as db, open(SCHEMA) as f: db.executescript(f.read())
socketserver.ThreadingTCPServer.allow_reuse_address = socketserver.ThreadingTCPServer.daemon_threads = True
socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Handler).serve_forever()
