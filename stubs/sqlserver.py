#!/usr/bin/env python3
"""SQL Server stand-in, not SQL Server: speaks just enough TDS on 127.0.0.1 for SqlClient to log
in (SQL authentication, no encryption) and send commands. It runs no SQL: it appends each
command's SQL text and parameter values, then a line GO, to LOG and answers that it is done.
Usage: sqlserver.py PORT VERSION LOG (PORT 0: a free one); prints the port; announces VERSION."""
import socketserver, struct, sys, threading

port, version, log_path = int(sys.argv[1]), sys.argv[2], sys.argv[3]
major, minor, build = (int(part) for part in version.split('.')[:3])
lock = threading.Lock()
PRELOGIN = bytes([1, 0, 11, 0, 1, 4, 0, 12, 0, 1, 0xFF, 2, 0])  # ENCRYPTION=NOT_SUP, MARS=0
ACK = bytes([1, 0x74, 0, 0, 4, 3]) + 'SQL'.encode('utf-16-le') + bytes([major, minor, build >> 8, build & 0xFF])
LOGIN = struct.pack('<BH', 0xAD, len(ACK)) + ACK + bytes.fromhex('e3080007050904d0003400')  # collation


def done(status=0):
    return struct.pack('<BHHQ', 0xFD, status, 0, 0)


def rpc(data):
    """sp_executesql's statement, parameter declarations and values (NVARCHAR)."""
    i = struct.unpack_from('<I', data)[0]  # past ALL_HEADERS
    n = struct.unpack_from('<H', data, i)[0]
    i += 4 + (2 if n == 0xFFFF else 2 * n)  # procedure id or name, option flags
    lines = []
    while i < len(data):
        n = data[i]
        name = data[i + 1:i + 1 + 2 * n].decode('utf-16-le')
        i += 2 + 2 * n  # name, status flags
        if data[i] != 0xE7:
            lines.append(name + ' is not NVARCHAR')
            break
        n = struct.unpack_from('<H', data, i + 8)[0]  # after type, maximum length, collation
        value = data[i + 10:i + 10 + n].decode('utf-16-le')
        i += 10 + n
        lines.append(name + ' = ' + value if name else value)
    return '\n'.join(lines)


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            data, status = b'', 0
            while not status & 1:  # status bit 0x01 marks a message's last packet
                header = self.rfile.read(8)
                if len(header) < 8:
                    return
                kind, status, length = struct.unpack('>BBH', header[:4])
                data += self.rfile.read(length - 8)
            reply = done(0x20 if kind == 6 else 0)  # 6: attention
            if kind == 0x12:
                reply = PRELOGIN
            elif kind == 0x10:
                reply = LOGIN + reply
            elif kind in (1, 3):  # SQL batch, RPC
                text = rpc(data) if kind == 3 else data[struct.unpack_from('<I', data)[0]:].decode('utf-16-le')
                with lock, open(log_path, 'a', encoding='utf-8') as log:
                    log.write(text + '\nGO\n')
            self.wfile.write(struct.pack('>BBHHBB', 4, 1, 8 + len(reply), 0, 1, 0) + reply)


socketserver.ThreadingTCPServer.allow_reuse_address = True
server = socketserver.ThreadingTCPServer(('127.0.0.1', port), Handler)
server.daemon_threads = True
print(server.server_address[1], flush=True)
server.serve_forever()
